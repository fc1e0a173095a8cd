/*
 * Builds both scenes in code. Start registers the Loading and GamePlay builders under the names
 * LoadScene uses, then requests Loading. Host runs a builder with building set, so Awake waits
 * until the whole scene exists and sees every field assigned here. Loading stores assets for
 * Resources.Load and creates the persistent managers. GamePlay builds the camera, player and ball
 * chain, the gate and finish templates, and a GameManager wired to its UI objects. Templates pass
 * through Host.Prefab, which keeps them out of the scene until Instantiate copies them in.
 */
using System.Reflection;
using Cheetah.Common.Tween;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scenes as their scene files would hold them, built in code; every material is a blank placeholder.
public static class Scenes
{
	public static void Start()
	{
		Host.Scenes["Loading"] = Loading;
		Host.Scenes["GamePlay"] = GamePlay;
		SceneManager.LoadScene("Loading");
	}

	static void Loading()
	{
		// Resources.Load looks these up by path. The AndroidManager object is a prefab, so
		// Resources.Load<AndroidManager> reaches the component through GetComponent, and the
		// object itself is never updated.
		Host.Assets["Platform"] = Blank();
		Host.Assets["MobileManager/AndroidManager"] = Host.Prefab(new GameObject("AndroidManager").AddComponent<AndroidManager>().gameObject);
		new GameObject("LoadMain").AddComponent<LoadMain>();
		var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.GateCol = audio.gameObject.AddComponent<AudioSource>();
		audio.ColOut = audio.gameObject.AddComponent<AudioSource>();
		audio.Comp = audio.gameObject.AddComponent<AudioSource>();
		new GameObject("ContinueWapper").AddComponent<ContinueWapper>();
	}

	static void GamePlay()
	{
		// Positions chain through parents. The camera at (0, 4, -22) plus the player's local (0,
		// -2, 22) puts the player and ball at (0, 2, 0), and both move with the camera.
		var camera = Make("Main Camera", null, new Vector3(0f, 4f, -22f), "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShaker>();
		camera.AddComponent<ShakeOnKeyPress>();
		var slider = Make("ProgSlider", null, Vector3.zero).AddComponent<Slider>();
		var player = Make("Player", camera.transform, new Vector3(0f, -2f, 22f)).AddComponent<PlayerScript>();
		player.igSlider = slider;

		var ball = Make("Ball", player.transform, Vector3.zero, "Player").AddComponent<BallScript>();
		ball.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Blank();
		ball.gameObject.AddComponent<SphereCollider>();
		ball.ProtectBall = Make("ProtectBall", ball.transform, Vector3.zero);
		ball.DesPart = Burst();
		ball.GateDesPart = Burst();
		ball.player = player;
		Make("Trail", player.transform, Vector3.zero).AddComponent<TrailRenderer>();
		Make("Trail", player.transform, Vector3.zero).AddComponent<TrailRenderer>();
		var littleBall = Make("LittleBall", player.transform, new Vector3(0f, 0.5f, -1.5f));
		littleBall.AddComponent<MeshRenderer>().sharedMaterial = Blank();
		var tween = littleBall.AddComponent<TweenComponent>();
		tween.Tweens = new[] { new TweenMove { Move = new Vector3(0f, 1.5f, 0f), Duration = 0.5f }, new TweenMove { Move = new Vector3(0f, 0.5f, 0f), Duration = 0.4f } };
		ball.LitBall = littleBall.AddComponent<LittleBallScript>();
		// LittleBallScript keeps its tween in a private field named _tween, which is set here by
		// reflection. If that name stops matching, GetField returns null and SetValue throws.
		typeof(LittleBallScript).GetField("_tween", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ball.LitBall, tween);

		Make("Platform", null, Vector3.zero, "Platform").AddComponent<MeshRenderer>().sharedMaterial = Blank();
		var gates = Make("Gates", null, Vector3.zero).AddComponent<CircleGenerate>();
		// Three still gates have openings at x 0, -1.1 and 1.1. One moving gate has its opening at
		// x 0.
		gates.Obstacle = new[] { Gate(0f, false), Gate(-1.1f, false), Gate(1.1f, false) };
		gates.MovingObstacle = new[] { Gate(0f, true) };
		// ShakeByDistance gets the ball itself. Instantiate keeps references that point outside
		// the copied tree unchanged.
		gates.FinishOBJ = Finish(ball.gameObject);
		// The gates laid out in the editor, which CircleGenerate replaces.
		for (int i = 0; i < 3; i++)
			Object.Instantiate(gates.Obstacle[0], new Vector3(0f, 0f, 30f + 20f * i), Quaternion.identity).transform.SetParent(gates.transform);

		// Awake is deferred while Host is building, so GameManager's Awake runs after every field
		// below is set.
		var gm = Make("GameManager", null, Vector3.zero).AddComponent<GameManager>();
		gm.Gradient = Ui<Image>("Gradient");
		gm.slCurrentLevel = Ui<Image>("slCurrentLevel");
		gm.slNextLevel = Ui<Image>("slNextLevel");
		gm.slBG = Ui<Image>("slBG");
		gm.slFill = Ui<Image>("slFill");
		gm.slCurrentLevelTxt = Ui<Text>("slCurrentLevelTxt");
		gm.slNextLevelTxt = Ui<Text>("slNextLevelTxt");
		gm.ScoreText = Ui<Text>("ScoreText");
		gm.LevelNoText = Ui<Text>("LevelNoText");
		gm.LevelNo = Ui<Text>("LevelNo");
		gm.ProgSlider = slider;
		gm.GameStart = Panel("GameStart");
		gm.LevelComp = Panel("LevelComp");
		gm.GameOver = Panel("GameOver");
		// GameOver starts hidden, while GameStart and LevelComp start active.
		gm.GameOver.SetActive(false);
		gm.SpeedPart = Make("SpeedPart", null, Vector3.zero);
		gm.SpeedPart.AddComponent<ParticleSystem>();
		gm.PlatformColor = new[] { new Color(0.2f, 0.6f, 0.9f), new Color(0.9f, 0.4f, 0.3f), new Color(0.3f, 0.8f, 0.4f) };
		gm.ObstaclesColor = new[] { new Color(1f, 0.8f, 0.2f), new Color(0.5f, 0.2f, 0.9f), new Color(0.9f, 0.2f, 0.5f) };
		gm.GradientColor = new[] { new Color(0.1f, 0.3f, 0.5f), new Color(0.5f, 0.2f, 0.1f), new Color(0.1f, 0.4f, 0.2f) };
		gm.BGColor = new[] { new Color(0.05f, 0.1f, 0.2f), new Color(0.2f, 0.1f, 0.05f), new Color(0.05f, 0.2f, 0.1f) };
	}

	// A gate: root, child 0 holding the Gate-tagged opening, child 1 the Out wall across the tube just behind it.
	static GameObject Gate(float openingX, bool moving)
	{
		var gate = Make(moving ? "MovingObstacle" : "Obstacle", null, Vector3.zero);
		var opening = Make("Opening", Make("Ring", gate.transform, Vector3.zero).transform, new Vector3(openingX, 0f, 0f), "Gate");
		// The opening's box spans x ±0.7 around the opening and z -1 to 0. At x 1.1 that is x 0.4
		// to 1.8. The Out wall spans x -3 to 3 and z 0 to 0.5, so a ball moving up z reaches the
		// opening's box just before the wall.
		Box(opening, new Vector3(0f, 3f, -0.5f), new Vector3(1.4f, 6f, 1f));
		opening.AddComponent<MeshRenderer>().sharedMaterial = Blank();
		var wall = Make("Out", gate.transform, Vector3.zero, "Out");
		Box(wall, new Vector3(0f, 3f, 0.25f), new Vector3(6f, 6f, 0.5f));
		wall.AddComponent<MeshRenderer>();
		wall.AddComponent<MaterialOffsetScipt>();
		if (moving)
		{
			gate.AddComponent<Animator>();
			// Only the opening moves, with a distance of 1.2 and a frequency of 2 on x.
			opening.AddComponent<MovingObsColor>();
			var motion = opening.AddComponent<TrignometricMovement>();
			motion.Distance = new Vector3(1.2f, 0f, 0f);
			motion.MovementFrequency = new Vector3(2f, 0f, 0f);
		}
		return Host.Prefab(gate);
	}

	static GameObject Finish(GameObject ball)
	{
		var finish = Make("Finish", null, Vector3.zero, "Finish");
		finish.AddComponent<MeshRenderer>().sharedMaterial = Blank();
		Box(finish, Vector3.zero, new Vector3(6f, 6f, 1f));
		finish.AddComponent<ShakeByDistance>().Player = ball;
		finish.AddComponent<ShakeOnTrigger>();
		return Host.Prefab(finish);
	}

	static GameObject Burst()
	{
		var burst = Make("Burst", null, Vector3.zero);
		burst.AddComponent<ParticleSystem>();
		return Host.Prefab(burst);
	}

	static GameObject Panel(string name)
	{
		var panel = Make(name, null, Vector3.zero);
		panel.AddComponent<ButtonManager>();
		Make("Title", panel.transform, Vector3.zero);
		Make("Text", panel.transform, Vector3.zero).AddComponent<Text>();
		// Child 1 is the Text that Program.State reads for its fifth field. Panels stay in the
		// scene rather than becoming prefabs.
		return panel;
	}

	static T Ui<T>(string name) where T : Component, new() => Make(name, null, Vector3.zero).AddComponent<T>();

	static void Box(GameObject go, Vector3 center, Vector3 size)
	{
		var box = go.AddComponent<BoxCollider>();
		// Every box is a trigger, so Host's trigger pass reports enter and exit for it.
		box.isTrigger = true;
		box.center = center;
		box.size = size;
	}

	static Material Blank() => new Material(Shader.Find("Standard"));

	static GameObject Make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		// Parenting with worldPositionStays false and then setting localPosition makes the given
		// position relative to the parent.
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}
}
