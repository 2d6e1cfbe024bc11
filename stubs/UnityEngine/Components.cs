// Stand-in for the game engine's UnityEngine API (built-in components and assets): renderers,
// materials, textures, text, audio, animation, particles, colliders, cameras, GUI and WWW, as plain
// state with the engine's documented behaviour. It renders nothing and plays no sound. Written for
// this project from the game's callers; it is not the engine maker's code.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material shared;
		Material own;

		public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }

		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = shared == null ? new Material() : new Material(shared);
					shared = own;
				}
				return own;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string property, Vector2 value) { scales[property] = value; }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : new Vector2(1, 1); }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float f; return floats.TryGetValue(property, out f) ? f : 0; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>Keeps its pixels, row 0 at the bottom.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		/// <summary>
		/// Out-of-range coordinates always clamp in this stub; Unity clamps or repeats them
		/// according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		/// <summary>
		/// Does nothing in this stub, which keeps pixels only in memory; in Unity, Apply uploads
		/// the changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }

		/// <summary>Takes decoded RGBA bytes, top row first, as image files store them.</summary>
		internal void Load(int w, int h, byte[] rgba)
		{
			Resize(w, h);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int i = ((h - 1 - y) * w + x) * 4;
					pixels[y * w + x] = new Color(rgba[i] / 255f, rgba[i + 1] / 255f, rgba[i + 2] / 255f, rgba[i + 3] / 255f);
				}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Plays nothing; keeps whether and where it plays, ending after its clip unless looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		bool playing, paused;
		double startedAt, elapsed;

		double Position() { return paused ? elapsed : elapsed + (Engine.realTime - startedAt); }

		public bool isPlaying { get { return playing && !paused && clip != null && (loop || Position() < clip.length); } }

		/// <summary>Starts from the beginning, or resumes where Pause left it.</summary>
		public void Play()
		{
			if (!paused || !playing) elapsed = 0;
			playing = true;
			paused = false;
			startedAt = Engine.realTime;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			elapsed = 0;
		}

		public void Pause()
		{
			if (!playing || paused) return;
			elapsed = Position();
			paused = true;
		}
	}

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float time, speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		/// <summary>
		/// Plays a clip named after the object in this stub; Unity's Play() plays the default clip.
		/// </summary>
		public bool Play() { return Play(name); }

		/// <summary>
		/// Any name gets a state here and the result is always true; Unity returns false when no
		/// clip of that name exists.
		/// </summary>
		public bool Play(string clip)
		{
			this[clip].enabled = true;
			playing = clip;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
	}

	public struct Particle
	{
		public Vector3 position;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		Particle[] list = new Particle[0];

		public Particle[] particles { get { return (Particle[])list.Clone(); } set { list = (Particle[])value.Clone(); } }
	}

	public class Rigidbody : Component { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// Colliders other than BoxCollider have zero-size bounds at their object's position in
		/// this stub; Unity gives the world bounds of the collider's actual shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>World box around the scaled and turned collider.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 p = transform.TransformPoint(corner);
					lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
					hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>Projection only: viewport (0,0) bottom-left to (1,1) top-right, z the distance ahead.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>
		/// Uses the full screen size in this stub; Unity uses the size of the camera's own viewport
		/// rectangle.
		/// </summary>
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			Vector3 l = new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
			return transform.position + transform.rotation * l;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = ScreenToViewportPoint(p);
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
		}
	}

	public class Event
	{
		public EventType type;
		public static Event current { get; internal set; }
	}

	/// <summary>Records what OnGUI draws; see EngineHost.drawn.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text) { EngineHost.drawn.Add(new GuiDraw { rect = position, text = text }); }
		public static void DrawTexture(Rect position, Texture image) { EngineHost.drawn.Add(new GuiDraw { rect = position, texture = image }); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
	}

	public static class RenderSettings
	{
		public static Color fogColor, ambientLight;
		public static float fogDensity;
	}

	/// <summary>Reads a local file at once; images decode with StbImageSharp.</summary>
	public class WWW : IDisposable
	{
		byte[] data;
		public string error;
		/// <summary>
		/// Always true in this stub, which reads the file in its constructor; Unity's WWW downloads
		/// in the background and turns true later.
		/// </summary>
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { error = e.Message; }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(8, 8);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (data == null) return;
			ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			texture.Load(image.Width, image.Height, image.Data);
		}

		public void Dispose() { data = null; }
	}
}
