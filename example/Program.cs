/*
 * Drives the game from standard input. Main points PlayerPrefs at the file named by the first
 * argument and registers the scenes. It then runs six frames; Scenes.Start only requests the
 * Loading scene, and that scene is built at the end of the first frame. After that, each line goes
 * to Run, until input ends or the game quits. Input commands change Host's button, pointer or key
 * and then advance one frame. state prints a one-line summary read from the live scene objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays Unity's part: starts the Loading scene, then runs 60 frames a second of game time as it reads commands.
public static class Program
{
	const float FrameTime = 1f / 60f;

	static void Main(string[] args)
	{
		Host.PrefsFile = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
		Scenes.Start();
		// 0.1 / (1/60) rounds to 6 frames.
		Wait(0.1f);
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null:
				return;
			case "wait":
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "press":
				Host.Press(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "move":
				Host.Move(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "release":
				Host.Release();
				break;
			case "key":
				Host.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "click":
				Click(words[1]);
				break;
			case "send":
				// Find sees only active objects, matched by name. If no object is found, nothing
				// is sent. A missing fourth word sends an empty string.
				GameObject.Find(words[1])?.SendMessage(words[2], words.Length > 3 ? words[3] : "");
				break;
			case "state":
				Console.WriteLine(State());
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		// Only press, move, release, key, click and send reach this line, and one frame lets
		// Update see the change. Frame then clears buttonDown and the key, so a press or key
		// counts as down for this frame only. The button stays held until release.
		Host.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		// Seconds become whole frames by rounding: 0.5 gives 30 frames, and anything under half a
		// frame gives none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Host.HasQuit; i--)
			Host.Frame(FrameTime);
	}

	static void Click(string button)
	{
		var gm = UnityEngine.Object.FindObjectOfType<GameManager>();
		var dialog = ContinueWapper.Instance;
		var screen = button == "start" ? gm?.GameStart : button == "next" ? gm?.LevelComp : dialog?.gameObject;
		// start and next pick GameManager's panels, and any other name picks the continue dialog.
		// An unknown name therefore passes this check while the dialog is shown, then matches no
		// branch and does nothing.
		if (screen == null || !screen.activeInHierarchy)
		{
			Console.WriteLine("refused: " + button + " is not on screen");
			return;
		}
		if (button == "start")
			screen.GetComponent<ButtonManager>().GameStrt();
		else if (button == "next")
			screen.GetComponent<ButtonManager>().LvlComp();
		else if (button == "resume")
			dialog.OnResumeBtn();
		else if (button == "noresume")
			dialog.OnNoResumeBtn();
	}

	static string State()
	{
		var gm = UnityEngine.Object.FindObjectOfType<GameManager>();
		if (gm == null || gm.Ball == null)
			return "scene " + SceneManager.GetActiveScene().name;
		var screens = new[] { gm.GameStart, gm.LevelComp, gm.GameOver, ContinueWapper.Instance.gameObject }.Where(s => s.activeSelf).Select(s => s.name);
		var ball = gm.Ball.transform.position;
		// Picks the nearest Gate-tagged object ahead of the ball. With the ball at z 0 and
		// openings at 30, 50 and 70, it picks the one at 30. The cast to Vector3? lets
		// FirstOrDefault give null, which prints as none.
		var gate = GameObject.FindGameObjectsWithTag("Gate").Select(g => (Vector3?)g.transform.position).Where(p => p.Value.z > ball.z).OrderBy(p => p.Value.z).FirstOrDefault();
		return string.Format(CultureInfo.InvariantCulture,
			"scene {0} | screens {1} | {2} | score {3} | {4} | progress {5:0.00} | ball {6:0.00} {7:0.00} | camera z {8:0.0} | speed {9:0.0} | next gate {10}",
			SceneManager.GetActiveScene().name, string.Join(",", screens), gm.LevelNoText.text, gm.ScoreText.text, gm.GameStart.transform.GetChild(1).GetComponent<Text>().text,
			gm.ProgSlider.value, ball.x, ball.y, Camera.main.transform.position.z, gm.Ball.transform.parent.GetComponent<PlayerScript>().BallSpeed,
			gate == null ? "none" : string.Format(CultureInfo.InvariantCulture, "z {0:0.0} x {1:0.00}", gate.Value.z, gate.Value.x));
	}
}
