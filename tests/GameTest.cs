using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, on a fresh engine and an empty prefs file.
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Host.PrefsFile = Path.GetTempFileName();
		Host.Reset();
		Console.SetOut(output);
		Scenes.Start();
		Program.Wait(0.1f);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Host.PrefsFile);
	}

	protected string Output => output.ToString();
	protected static GameManager Gm => UnityEngine.Object.FindObjectOfType<GameManager>();
	protected static Transform Ball => Gm.Ball.transform;
	protected static Transform Player => Ball.parent;
	protected static AudioManager Audio => AudioManager._AudInstance;

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Program.Run(line);
	}

	protected static void Restart(int level)
	{
		PlayerPrefs.SetInt("GamePlayed", 1);
		PlayerPrefs.SetInt("Level", level);
		SceneManager.LoadScene("GamePlay");
		Run("wait 0.1");
	}

	// Steers the ball to the right edge, where the first gate's middle opening misses it, and starts.
	protected static void Crash() { Run("press 540", "move 1080", "wait 0.5", "release", "click start", "wait 1.2"); }
}
