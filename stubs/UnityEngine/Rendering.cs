// Stand-in for Unity's rendering, UI and physics components: they hold what the scripts set and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		/// <summary>
		/// Unity's Shader.Find returns null when no shader has the name, but this stub always
		/// returns a new Shader carrying whatever name it is given.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };

		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out var id))
				ids[name] = id = ids.Count;
			return id;
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> properties = new Dictionary<int, object>();
		public Texture mainTexture;

		/// <summary>
		/// The shader argument is ignored here, whereas Unity builds the material from that shader.
		/// </summary>
		public Material(Shader shader) { }

		public Material(Material source)
		{
			properties = new Dictionary<int, object>(source.properties);
			mainTexture = source.mainTexture;
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		public void SetColor(string name, Color value) { properties[Shader.PropertyToID(name)] = value; }
		public Color GetColor(string name) => properties.TryGetValue(Shader.PropertyToID(name), out var v) ? (Color)v : default;
		public void SetFloat(int nameID, float value) { properties[nameID] = value; }
		public float GetFloat(string name) => properties.TryGetValue(Shader.PropertyToID(name), out var v) ? (float)v : 0f;
		public void SetTextureOffset(string name, Vector2 value) { properties[Shader.PropertyToID(name + "_Offset")] = value; }
		public Vector2 GetTextureOffset(string name) => properties.TryGetValue(Shader.PropertyToID(name + "_Offset"), out var v) ? (Vector2)v : default;
	}

	public static class Graphics
	{
		/// <summary>
		/// This stub draws nothing, unlike Unity, which renders the source through the material
		/// into the active render target.
		/// </summary>
		public static void Blit(Texture source, Material mat) { }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class Renderer : Component
	{
		Material own;
		public Material sharedMaterial;

		public Material material
		{
			get
			{
				if (own != sharedMaterial)
					own = sharedMaterial = new Material(sharedMaterial);
				return own;
			}
			set
			{
				sharedMaterial = value;
				own = null;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public Color startColor, endColor;
	}

	public class ParticleSystem : Component
	{
		Color color;

		public MainModule main => new MainModule { system = this };

		public struct MainModule
		{
			internal ParticleSystem system;
			public Color startColor { get => system.color; set => system.color = value; }
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// A perspective camera with a 60 degree field of view looking along +z.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2f * p.z * (float)System.Math.Tan(System.Math.PI / 6) / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;

		internal abstract Vector3 Extents { get; }
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

		internal bool Overlaps(Collider other)
		{
			var d = transform.position + center - (other.transform.position + other.center);
			var e = Extents + other.Extents;
			return System.Math.Abs(d.x) < e.x && System.Math.Abs(d.y) < e.y && System.Math.Abs(d.z) < e.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override Vector3 Extents => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Overlap tests in this stub treat a sphere as a cube with half-size radius, unlike
		/// Unity's true sphere shape.
		/// </summary>
		internal override Vector3 Extents => new Vector3(radius, radius, radius);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color;
	}

	public class Text : Behaviour
	{
		public string text;
		public Color color;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
