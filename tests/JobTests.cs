/*
 * Drives the game through host command lines (taps, drags, waits, key presses and SDK replies) and
 * checks the scene, UI text, colours, audio, saved prefs and the Java calls echoed to the captured
 * console. Each test starts from the base class's freshly loaded GamePlay scene on level 1 with an
 * empty prefs file. Helpers such as Crash and Restart first put the game into a known state. The
 * tests read shared singletons such as the GameManager, the audio manager and the continue dialog,
 * so they rely on the per-test reset and on parallel runs being disabled.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest
{
	[Fact]
	public void LaunchOpensGamePlayKeepsTheManagersAndStartsTheSdk()
	{
		Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
		// These managers were created at launch; after a second load of GamePlay each must still
		// test true, so the reload did not destroy them.
		var kept = new UnityEngine.Object[] { Audio, ContinueWapper.Instance, GameObject.Find("AndroidManager") };
		SceneManager.LoadScene("GamePlay");
		Run("wait 0.1");
		Assert.All(kept, o => Assert.True(o));
		// Across two scene loads the SDK is initialised exactly once, while a banner is requested
		// once per load.
		Assert.Single(Regex.Matches(Output, @"Java sdkInit\(AndroidManager\)"));
		Assert.Equal(2, Regex.Matches(Output, @"Java ShowBanner\(").Count);
	}

	[Fact]
	public void StartScreenShowsTheLevelTextsAndColours()
	{
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("最高分 : 0", Gm.GameStart.transform.GetChild(1).GetComponent<Text>().text);
		Assert.Equal(("1", "2", "Level 1"), (Gm.slCurrentLevelTxt.text, Gm.slNextLevelTxt.text, Gm.LevelNoText.text));
		Assert.False(Gm.ScoreText.gameObject.activeSelf);
		// Level 1 uses entry 0 of each colour list for the platform, the gates and the camera
		// background.
		Assert.Equal(Gm.PlatformColor[0], GameObject.FindGameObjectWithTag("Platform").GetComponent<MeshRenderer>().sharedMaterial.color);
		Assert.Equal(Gm.ObstaclesColor[0], GameObject.FindGameObjectWithTag("Gate").GetComponent<MeshRenderer>().sharedMaterial.color);
		Assert.Equal(Gm.BGColor[0], Camera.main.backgroundColor);
	}

	[Fact]
	public void LevelHasLevelPlusFiveGatesTwentyApartAndTheFinishThirtyPast()
	{
		Restart(3);
		var gates = GameObject.Find("Gates").transform;
		// Level 3 gives 3 + 5 = 8 gates at z = 30, 50, …, 170, and the finish sits 30 past the
		// last gate, at 200.
		Assert.Equal(8, gates.childCount);
		for (int i = 0; i < 8; i++)
			Assert.Equal(30f + 20f * i, gates.GetChild(i).position.z);
		// The first gate has no Animator and its opening is centred, so the run's first obstacle
		// stays still.
		Assert.Null(gates.GetChild(0).GetComponent<Animator>());
		Assert.Equal(0f, gates.GetChild(0).GetChild(0).GetChild(0).localPosition.x);
		Assert.Equal(200f, GameObject.FindGameObjectWithTag("Finish").transform.position.z);
	}

	[Fact]
	public void TapStartsPlayTheScoreAndTheRun()
	{
		var littleBall = Player.GetChild(3);
		Run("click start", "wait 1");
		Assert.False(Gm.GameStart.activeSelf);
		Assert.True(Gm.ScoreText.gameObject.activeSelf);
		Assert.InRange(int.Parse(Gm.ScoreText.text), 5, 6);
		Assert.InRange(Camera.main.transform.position.z, 4f, 6f);
		Assert.InRange(Gm.ProgSlider.value, 0.1f, 0.3f);
		Assert.True(Ball.eulerAngles.y < 0f);
		Assert.Equal(new Vector3(0f, 0.5f, -1.5f), littleBall.localPosition);
	}

	[Fact]
	public void DragMovesTheBallAlongTheTubeBottomClamped()
	{
		Run("press 540", "move 640", "wait 0.5");
		var p = Player.position;
		Assert.InRange(p.x, 1f, 1.5f);
		// The player sits on a circle of radius 2 centred at height 4, which forms the tube
		// bottom; for x = 1.2, y = 4 − √(4 − 1.44) = 2.4.
		Assert.Equal(4f - Mathf.Sqrt(4f - p.x * p.x), p.y, 3);
		Run("move 1080", "wait 1");
		// Dragging to the screen edge stops the player at x = 1.9, just inside the radius of 2.
		Assert.Equal(1.9f, Player.position.x, 3);
	}

	[Fact]
	public void PassingAGateSwitchesItsOutOffAndSpeedsUp()
	{
		Run("click start", "wait 1.25");
		// Once the ball has passed Gate 0, that gate's wall collider is switched off so it cannot
		// register a second hit.
		Assert.False(GameObject.Find("Gate 0").transform.GetChild(1).GetComponent<BoxCollider>().enabled);
		Assert.Equal(1.1f, Audio.GateCol.pitch, 3);
		Assert.Equal(Gm.GateBs, GameObject.Find("Burst(Clone)").GetComponent<ParticleSystem>().main.startColor);
		Assert.True(Player.GetChild(3).localPosition.y > 0.6f);
		// The rising pitch and a ball speed above 27 show that the run speeds up with each gate
		// passed.
		Assert.True(Player.GetComponent<PlayerScript>().BallSpeed > 27f);
	}

	[Fact]
	public void CrashHidesTheBallStopsPlayAndShowsTheDialog()
	{
		Crash();
		Assert.False(Ball.gameObject.activeInHierarchy);
		Assert.True(ContinueWapper.Instance.gameObject.activeSelf);
		Assert.Equal(0f, Audio.GateCol.pitch);
		Assert.True(Audio.ColOut.isPlaying);
		Assert.Contains("Handheld.Vibrate", Output);
		Assert.NotEqual(4f, Camera.main.transform.position.y);
		var score = Gm.ScoreText.text;
		// An unchanged score after one more second shows that scoring stopped with the crash.
		Run("wait 1");
		Assert.Equal(score, Gm.ScoreText.text);
	}

	[Fact]
	public void AWatchedVideoContinuesWithAShield()
	{
		Crash();
		Run("click resume");
		Assert.Contains("Java ShowVideo(", Output);
		Run("send AndroidManager FinishVideoCallBack true", "wait 2");
		Assert.False(ContinueWapper.Instance.gameObject.activeSelf);
		Assert.True(Ball.GetComponent<BallScript>().ProtectBall.activeSelf);
		// The continued run has passed z = 30, where the first gate stands, and Gate 1 at z = 50
		// still has its wall collider.
		Assert.True(Camera.main.transform.position.z > 30f);
		Assert.True(Ball.gameObject.activeInHierarchy);
		Assert.True(GameObject.Find("Gate 1").transform.GetChild(1).GetComponent<BoxCollider>().enabled);
		// The shield lasts less than two further seconds.
		Run("wait 2");
		Assert.False(Ball.GetComponent<BallScript>().ProtectBall.activeSelf);
	}

	/// <summary>
	/// The three cases are a declined video, the no-resume button and letting the dialog wait out
	/// five seconds.
	/// </summary>
	[Theory]
	[InlineData("click resume", "send AndroidManager FinishVideoCallBack false")]
	[InlineData("click noresume")]
	[InlineData("wait 5")]
	public void EveryOtherWayOutOfTheDialogRestartsWithScoreZero(params string[] lines)
	{
		Crash();
		Run(lines);
		Run("wait 0.1");
		Assert.True(Gm.GameStart.activeSelf);
		Assert.Equal("0", Gm.ScoreText.text);
		Assert.False(ContinueWapper.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void GameOverButtonsRestartWithScoreZeroOrContinue()
	{
		GameOverButtons().GameOvr();
		Run("wait 0.1");
		Assert.True(Gm.GameStart.activeSelf);
		Assert.Equal("0", Gm.ScoreText.text);
		GameOverButtons().LvlContinue();
		Assert.True(Ball.gameObject.activeInHierarchy);
		Assert.False(Gm.GameOver.activeSelf);
	}

	/// <summary>
	/// A crash opens the continue dialog rather than the game-over panel, so the panel is switched
	/// on by hand; each call causes a fresh crash.
	/// </summary>
	static ButtonManager GameOverButtons()
	{
		Crash();
		Gm.GameOver.SetActive(true);
		Run("wait 0.1");
		return Gm.GameOver.GetComponent<ButtonManager>();
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1000)]
	public void TheFinishRaisesTheLevelAndNextKeepsTheScore(int best)
	{
		PlayerPrefs.SetInt("HighScore", best);
		Run("click start", "wait 6");
		Assert.True(Gm.LevelComp.activeSelf);
		Assert.Equal("1", Gm.LevelComp.transform.GetChild(1).GetComponent<Text>().text);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		int score = PlayerPrefs.GetInt("TempScore");
		Assert.Equal(Math.Max(best, score), PlayerPrefs.GetInt("HighScore"));
		// The player keeps moving after the finish, but TempScore must not change.
		float z = Player.position.z;
		Run("wait 0.5");
		Assert.True(Player.position.z > z);
		Assert.Equal(score, PlayerPrefs.GetInt("TempScore"));
		Run("click next", "wait 0.1");
		Assert.Equal(("Level 2", score.ToString()), (Gm.LevelNoText.text, Gm.ScoreText.text));
		// Level 2 builds 2 + 5 = 7 gates, and its text carries over the score from level 1.
		Assert.Equal(7, GameObject.Find("Gates").transform.childCount);
	}

	[Fact]
	public void BeforePlayTheLittleBallBouncesWithASound()
	{
		var littleBall = Player.GetChild(3);
		float highest = 0f;
		// Sixty waits of about a sixtieth of a second cover roughly one second of idle bouncing,
		// measured above the resting height of 0.5.
		for (int i = 0; i < 60; i++)
		{
			Run("wait 0.0167");
			highest = Math.Max(highest, littleBall.localPosition.y - 0.5f);
		}
		Assert.True(highest > 0.1f);
		Assert.True(Audio.GateCol.isPlaying);
	}

	[Fact]
	public void DeleteClearsSavedDataAndEscapeQuitsThroughTheSdk()
	{
		Run("key Delete");
		// Deleted prefs return 0 for Level, the GetInt default.
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		Assert.Contains("PlayerPrefs Deleted", Output);
		Run("key Escape");
		Assert.Contains("Java sdkQuit()", Output);
		// Escape only asks Java to quit; the app quits once Java replies with unityQuit.
		Assert.False(Host.HasQuit);
		Run("send AndroidManager unityQuit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void KeysNearnessAndATriggerZoneShakeTheCamera()
	{
		var rest = Camera.main.transform.position;
		Run("key LeftShift", "wait 0.1");
		Assert.NotEqual(rest, Camera.main.transform.position);
		Run("wait 5.5");
		Assert.True(Vector3.Distance(rest, Camera.main.transform.position) < 0.001f);

		var zone = new GameObject("Zone");
		// At z = −50 the trigger zone is far from the ball, so the camera must stay still until
		// the zone is moved onto the ball.
		zone.transform.position = new Vector3(0f, 0f, -50f);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<ShakeOnTrigger>();
		Run("wait 0.5");
		Assert.True(Vector3.Distance(rest, Camera.main.transform.position) < 0.001f);
		zone.transform.position = Ball.position;
		Run("wait 0.5");
		Assert.True(Vector3.Distance(rest, Camera.main.transform.position) > 0.1f);
		zone.transform.position = new Vector3(0f, 0f, -50f);
		Run("wait 3.5");
		Assert.True(Vector3.Distance(rest, Camera.main.transform.position) < 0.001f);

		// Five units before the finish, nearness alone makes the camera shake.
		Player.position = GameObject.FindGameObjectWithTag("Finish").transform.position - new Vector3(0f, 0f, 5f);
		Run("wait 0.1");
		Assert.NotEqual(rest, Camera.main.transform.position);
	}

	[Fact]
	public void GateLooksAndTheHpBarFollowTheirSettings()
	{
		var wall = GameObject.Find("Gate 0").transform.GetChild(1);
		wall.GetComponent<MaterialOffsetScipt>().Offset = new Vector2(0.5f, 0.25f);
		var opening = UnityEngine.Object.Instantiate(GameObject.Find("Gates").GetComponent<CircleGenerate>().MovingObstacle[0]).transform.GetChild(0).GetChild(0);
		var bar = new GameObject("HpBar");
		var barMaterial = bar.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Hidden/HpBarShader"));
		var applier = bar.AddComponent<HpBarApplier>();
		Run("wait 0.5");
		var material = wall.GetComponent<MeshRenderer>().sharedMaterial;
		Assert.Equal(new Vector2(0.5f, 0.25f), material.GetTextureOffset("_MainTex"));
		Assert.Equal(Gm.GateBs, material.color);
		// The wall gets its own material copy, so the colour change does not reach the shared
		// Platform resource.
		Assert.NotSame(Resources.Load("Platform"), material);
		Assert.Equal(Gm.GateBs, opening.GetComponent<MeshRenderer>().sharedMaterial.color);
		// By default the opening swings sideways as 1.2·sin(2t), where t is the time since the
		// level loaded.
		Assert.Equal(1.2f * Mathf.Sin(Time.timeSinceLevelLoad * 2f), opening.localPosition.x, 3);
		var motion = opening.GetComponent<TrignometricMovement>();
		motion.circular = true;
		motion.Distance.y = 1f;
		motion.MovementFrequency.y = 3f;
		Run("wait 0.1");
		Assert.Equal(Mathf.Cos(Time.timeSinceLevelLoad * 3f), opening.localPosition.y, 3);
		// The bar material's fill rate starts at 1, and SetfillRate writes straight through to it.
		Assert.Equal(1f, barMaterial.GetFloat("_FillRate"));
		applier.SetfillRate(0.25f);
		Assert.Equal(0.25f, barMaterial.GetFloat("_FillRate"));
	}

	[Fact]
	public void KeptObjectsAndRoutinesOutliveASceneLoad()
	{
		var flagged = new GameObject("Flagged");
		flagged.AddComponent<DontDestoryFlag>();
		var plain = new GameObject("Plain");
		var copy = UnityEngine.Object.Instantiate(Audio.gameObject);
		// The instantiated copy of the audio manager is already destroyed, so only one instance
		// survives.
		Assert.False(copy);
		int steps = 0;
		IEnumerator Count()
		{
			while (true)
			{
				steps++;
				yield return null;
			}
		}
		CoroutineRunner.Start(Count());
		SceneManager.LoadScene("GamePlay");
		Run("wait 0.5");
		// Only the object carrying DontDestoryFlag survives the load, and the coroutine keeps
		// stepping through it, one step per frame.
		Assert.True(flagged);
		Assert.False(plain);
		Assert.Equal(31, steps);
	}
}
