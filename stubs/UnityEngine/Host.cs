// Stand-in for the Unity player: the host's side of the engine (frames, scenes, assets, input, the prefs file, reset),
// with the player loop, physics triggers, scene loading, Resources, Time, Input, Screen and PlayerPrefs it drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static string PrefsFile = "PlayerPrefs.txt";
		public static bool HasQuit;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static string activeScene, pendingScene;
		internal static bool building;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static GameObject Prefab(GameObject root)
		{
			root.MakeAsset();
			return root;
		}

		public static void Press(float x)
		{
			Input.button = Input.buttonDown = true;
			Move(x);
		}

		public static void Move(float x) { Input.mousePosition = new Vector3(x, Screen.height / 2f, 0f); }

		public static void Release() { Input.button = false; }

		public static void Key(KeyCode key) { Input.key = key; }

		public static void Frame(float deltaTime)
		{
			// smoothDeltaTime simply equals deltaTime here, while Unity smooths it over frames.
			Time.deltaTime = Time.smoothDeltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			foreach (var b in Behaviours().Where(b => !b.started && Running(b)))
			{
				b.started = true;
				b.Send("Start");
			}
			Triggers();
			foreach (var b in Behaviours().Where(b => b.started))
				if (Running(b))
					b.Send("Update");
			foreach (var call in invokes.ToArray())
				if (call.target.destroyed)
					invokes.Remove(call);
				else if (call.due <= Time.time && invokes.Contains(call))
				{
					if (call.repeat > 0f)
						call.due += call.repeat;
					else
						invokes.Remove(call);
					call.target.Send(call.method);
				}
			// Whatever a coroutine yields is ignored, so it resumes every frame. A yielded wait
			// does not delay it as it would in Unity.
			foreach (var c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy || (coroutines.Contains(c) && !c.routine.MoveNext()))
					coroutines.Remove(c);
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				d.Key.Kill();
			}
			Input.buttonDown = false;
			Input.key = KeyCode.None;
			if (pendingScene != null)
				Load();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToList())
				g.Kill();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			touching.Clear();
			Assets.Clear();
			Time.time = Time.timeSinceLevelLoad = 0f;
			activeScene = pendingScene = null;
			HasQuit = Input.button = Input.buttonDown = false;
			PlayerPrefs.values = null;
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();

		static bool Running(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

		/// <summary>
		/// Any pair with a trigger on either side raises events here, even with no Rigidbody on
		/// either object. Unity needs a Rigidbody before it reports trigger contact.
		/// </summary>
		static void Triggers()
		{
			var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().ToList();
			touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var pair = (colliders[i], colliders[j]);
					if (!pair.Item1.Live || !pair.Item2.Live || !(pair.Item1.isTrigger || pair.Item2.isTrigger))
						continue;
					bool overlap = pair.Item1.Overlaps(pair.Item2);
					if (overlap == touching.Contains(pair))
						continue;
					if (overlap)
						touching.Add(pair);
					else
						touching.Remove(pair);
					string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
					pair.Item1.gameObject.Message(message, pair.Item2);
					pair.Item2.gameObject.Message(message, pair.Item1);
				}
		}

		static void Load()
		{
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
				g.Kill();
			activeScene = pendingScene;
			pendingScene = null;
			Time.timeSinceLevelLoad = 0f;
			building = true;
			Scenes[activeScene]();
			building = false;
			foreach (var g in objects.ToList())
				g.Wake();
		}
	}

	public static class Resources
	{
		public static Object Load(string path) => Host.Assets.TryGetValue(path, out var asset) ? asset : null;

		public static T Load<T>(string path) where T : Object
		{
			var asset = Load(path);
			return asset as T ?? (asset as GameObject)?.GetComponent<T>();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { None, Delete, Escape, LeftShift }

	public static class Input
	{
		internal static bool button, buttonDown;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode k) => k == key;
		public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
		public static bool GetMouseButton(int b) => b == 0 && button;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1080 by 1920, while Unity reports the device's real size.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(Host.PrefsFile)
			? File.ReadAllLines(Host.PrefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

		/// <summary>
		/// Every SetInt rewrites the whole file at once. Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save() { File.WriteAllLines(Host.PrefsFile, Values.Select(p => p.Key + "=" + p.Value)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
	}
}
