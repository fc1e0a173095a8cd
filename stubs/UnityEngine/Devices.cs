// Stand-in for Unity's devices and platform calls: sound, vibration, log, quit, the Java bridge, attributes and events.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { Host.HasQuit = true; }
	}

	// No Java runs here: the activity prints each call, and its replies come back through GameObject.SendMessage.
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { Console.WriteLine("Java " + methodName + "(" + string.Join(", ", args) + ")"); }

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
	}

	public class ExecuteInEditMode : Attribute { }

	public class HideInInspector : Attribute { }

	public class SerializeField : Attribute { }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
