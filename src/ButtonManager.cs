/*
 * UI button handlers that hide their own panel and drive the GameManager to start or continue
 * play, or reload the current scene after game over or a completed level. Game over also zeroes
 * the stored TempScore before reloading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
	private void Start()
	{
		// The handlers depend on this lookup, so they work only after Start has run.
		this.gm = Object.FindObjectOfType<GameManager>();
	}

	public void GameStrt()
	{
		base.gameObject.SetActive(false);
		this.gm.Playable = true;
		this.gm.StartScore();
		this.gm.GmeStrt();
	}

	public void GameOvr()
	{
		base.gameObject.SetActive(false);
		PlayerPrefs.SetInt("TempScore", 0);
		this.SceneRestart();
	}

	public void LvlComp()
	{
		base.gameObject.SetActive(false);
		this.SceneRestart();
	}

	public void LvlContinue()
	{
		this.gm.LevCont();
		base.gameObject.SetActive(false);
	}

	private void SceneRestart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	private GameManager gm;

	private AdMobManager Ad;
}
