// Stand-in for the Unity engine's object model: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		internal virtual void Kill() { destroyed = true; }

		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var source = original as GameObject ?? (original as Component).gameObject;
			var clone = source.CloneTree(map);
			clone.name = source.name + "(Clone)";
			// Every instance field is copied, including private and unserialized ones, and
			// references into the copied tree are pointed at the copies. Unity copies serialized
			// fields only.
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			clone.Wake();
			return (T)map[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var clone = Instantiate(original);
			(clone as GameObject ?? (clone as Component).gameObject).transform.position = position;
			return clone;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var clone))
				return clone;
			if (!(value is Object[] array))
				return value;
			var copy = (Object[])array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy[i] = (Object)Remap(copy[i], map);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f) { Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static void DestroyImmediate(Object obj) { obj.Kill(); }

		public static void DontDestroyOnLoad(Object target)
		{
			var t = (target as GameObject ?? (target as Component).gameObject).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset, kept;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is ever sent, here or by AddComponent, although Unity sends
			// them.
			active = value;
			Wake();
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = Attach(new T());
			Wake();
			return component;
		}

		public void SendMessage(string methodName, string value) { Message(methodName, value); }

		static IEnumerable<GameObject> Active => Host.objects.Where(g => g.activeInHierarchy);
		/// <summary>
		/// Only the plain name matches, while Unity also accepts a path such as Parent/Child.
		/// </summary>
		public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal void Message(string method, object arg)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
				behaviour.Send(method, arg);
		}

		internal void Wake()
		{
			if (Host.building || asset || destroyed || !activeInHierarchy)
				return;
			foreach (var component in components.ToArray())
				if (!component.awoken)
				{
					component.awoken = true;
					(component as MonoBehaviour)?.Send("Awake");
				}
			foreach (var child in transform.children.ToArray())
				child.gameObject.Wake();
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			var clone = new GameObject(name) { tag = tag, active = active };
			map[this] = clone;
			map[transform] = clone.transform;
			// Only the local position carries over. The copy's eulerAngles stay zero, while Unity
			// keeps the rotation.
			clone.transform.localPosition = transform.localPosition;
			foreach (var component in components.Skip(1))
				map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
			foreach (var child in transform.children)
				child.gameObject.CloneTree(map).transform.SetParent(clone.transform, false);
			return clone;
		}

		internal void MakeAsset()
		{
			asset = true;
			Host.objects.Remove(this);
			foreach (var child in transform.children)
				child.gameObject.MakeAsset();
		}

		internal override void Kill()
		{
			if (destroyed)
				return;
			base.Kill();
			Host.objects.Remove(this);
			foreach (var component in components.ToArray())
				component.Kill();
			foreach (var child in transform.children.ToArray())
				child.gameObject.Kill();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal override void Kill()
		{
			if (destroyed)
				return;
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Transform parent { get; private set; }
		public int childCount => children.Count;

		public Vector3 position
		{
			// World position is the parent's position plus the local one. Parent rotation and
			// scale are ignored, though Unity applies them.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void DetachChildren()
		{
			foreach (var child in children.ToArray())
				child.SetParent(null);
		}

		/// <summary>
		/// Unity composes rotations. Adding Euler angles matches that only for turns about a single
		/// axis.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { eulerAngles += new Vector3(xAngle, yAngle, zAngle); }

		internal override void Kill()
		{
			base.Kill();
			parent?.children.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (routine.MoveNext())
				Host.coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.routine == routine); }

		public static void print(object message) { Debug.Log(message); }

		internal void Send(string method, object arg = null)
		{
			var types = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
			var args = arg == null ? null : new[] { arg };
			// A missing method is skipped silently. Unity's SendMessage logs an error by default.
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
