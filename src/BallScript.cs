/*
 * Reacts to the ball's trigger contacts: Finish completes the level, a gate speeds up the player
 * and raises the gate sound pitch, and Out ends the game with a camera shake, vibration and
 * particles. After RevilBall, a 3.5-second protection timer, counted down each frame, makes gate
 * and Out contacts be ignored.
 */
using EZCameraShake;
using UnityEngine;

public class BallScript : MonoBehaviour
{
	private void Start()
	{
		this.gm = Object.FindObjectOfType<GameManager>();
		this.ProtectBall.SetActive(false);
	}

	private void Update()
	{
		this.CheckProtectState();
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Finish")
		{
			this.gm.LevelCompleted();
		}
		// Finish is checked before protection, so the level can still complete while protected.
		if (this.mProtectTime > 0f)
		{
			return;
		}
		if (col.gameObject.tag == "Gate")
		{
			col.transform.parent.parent.GetChild(1).GetComponent<BoxCollider>().enabled = false;
			GameObject burst = Object.Instantiate<GameObject>(this.GateDesPart, col.transform.position, Quaternion.identity);
			ParticleSystem.MainModule main = burst.GetComponent<ParticleSystem>().main;
			// Pitch climbs 0.1 per gate while below 3.1. From 0 it passes 3.1 after about 31 gates
			// and then stops rising.
			if (AudioManager._AudInstance.GateCol.pitch < 3.1)
			{
				AudioManager._AudInstance.GateCol.pitch += 0.1f;
			}
			AudioManager._AudInstance.GateCol.Play();
			// MainModule is a struct, but its setters write through to the spawned particle
			// system.
			main.startColor = this.gm.GateBs;
			this.LitBall.PlayJump();
			Object.Destroy(burst, 1f);
			this.player.ChangeMoveSpeed();
		}
		if (col.gameObject.tag == "Out")
		{
			base.transform.parent.gameObject.SetActive(false);
			this.gm.GameOvr();
			this.PhoneShake();
			CameraShaker.Instance.ShakeOnce(1f, 10f, 0f, 0.5f);
			col.GetComponent<BoxCollider>().enabled = false;
			AudioManager._AudInstance.ColOut.Play();
			// The audio source outlives scene reloads, so this reset carries into the next run.
			AudioManager._AudInstance.GateCol.pitch = 0f;
			GameObject burst = Object.Instantiate<GameObject>(this.DesPart, base.transform.position, Quaternion.identity);
			ParticleSystem.MainModule main = burst.GetComponent<ParticleSystem>().main;
			main.startColor = this.gm.GateBs;
			Object.Destroy(burst, 1f);
		}
	}

	private void PhoneShake()
	{
		Handheld.Vibrate();
	}

	private void CheckProtectState()
	{
		if (this.mProtectTime <= 0f)
		{
			return;
		}
		// The shield is hidden only on the frame the timer crosses zero.
		this.mProtectTime -= Time.deltaTime;
		if (this.mProtectTime <= 0f)
		{
			this.ProtectBall.SetActive(false);
		}
	}

	public void RevilBall()
	{
		this.ProtectBall.SetActive(true);
		this.mProtectTime = 3.5f;
	}

	public GameObject ProtectBall;

	public LittleBallScript LitBall;

	public GameObject DesPart;

	public GameObject GateDesPart;

	public PlayerScript player;

	private GameManager gm;

	private float mProtectTime;
}
