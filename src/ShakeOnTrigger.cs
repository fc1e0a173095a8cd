/*
 * Holds a sustained shake that fades in over one second while a Player-tagged collider is inside
 * this trigger and fades out over three seconds once it leaves.
 */
using EZCameraShake;
using UnityEngine;

public class ShakeOnTrigger : MonoBehaviour
{
	private void Start()
	{
		this._shakeInstance = CameraShaker.Instance.StartShake(2f, 15f, 2f);
		// The shake starts silent at once, and DeleteOnInactive is false, so the silent instance
		// stays available for later fade-ins.
		this._shakeInstance.StartFadeOut(0f);
		this._shakeInstance.DeleteOnInactive = false;
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			this._shakeInstance.StartFadeIn(1f);
		}
	}

	private void OnTriggerExit(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			this._shakeInstance.StartFadeOut(3f);
		}
	}

	private CameraShakeInstance _shakeInstance;
}
