// Stand-in for the game engine's UnityEngine API (time, input, screen, application, prefs, resources,
// log, yield instructions, enums and attributes), plus EngineHost: the small host side that plays the
// engine's part for the example and the tests. Written for this project from the game's callers; it
// is not the engine maker's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>What GUI.Label or GUI.DrawTexture drew in the last OnGUI pass.</summary>
	public class GuiDraw
	{
		public Rect rect;
		public Texture texture;
		public string text;
	}

	/// <summary>Host side: runs frames, registers prefabs and scene builders, sets input, screen and platform.</summary>
	public static class EngineHost
	{
		public static readonly List<GuiDraw> drawn = new List<GuiDraw>();
		public static readonly List<string> errors = new List<string>();
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quit;
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();

		/// <summary>A clean engine: no objects, prefabs, scenes, input or prefs; time at zero.</summary>
		public static void Reset()
		{
			Engine.Clear();
			Resources.assets.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			drawn.Clear();
			errors.Clear();
			openedURLs.Clear();
			quit = false;
			Time.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.loadedLevelName = "";
			AudioListener.volume = 1;
			Random.InitState(0);
			PlayerPrefs.DeleteAll();
		}

		public static void Frame(float dt = 0.02f) { Engine.Frame(dt); }

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Engine.Frame(dt);
		}

		/// <summary>Runs frames until done() holds or maxSeconds of frame time pass; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds, float dt = 0.02f)
		{
			for (float t = 0; t < maxSeconds; t += dt)
			{
				Engine.Frame(dt);
				if (done()) return true;
			}
			return false;
		}

		/// <summary>A new prefab (an asset out of the scene) registered under a Resources path.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			go.asset = true;
			Engine.objects.Remove(go);
			Resources.assets[path] = go;
			return go;
		}

		public static void Register(string path, Object asset) { Resources.assets[path] = asset; }

		/// <summary>A new child object, parented before any component is added.</summary>
		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParentRaw(parent.transform);
			if (parent.isAsset) Engine.objects.Remove(go);
			return go;
		}

		public static void Scene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}

		/// <summary>Builds a scene as a level load does: every object first, then Awake/OnEnable in creation order.</summary>
		public static void Build(Action build)
		{
			Engine.building = true;
			try { build(); }
			finally { Engine.building = false; }
			Engine.WakeAll();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void Key(string name, bool held) { if (held) Input.keys.Add(name.ToLowerInvariant()); else Input.keys.Remove(name.ToLowerInvariant()); }
		public static void MouseButton(int button, bool held) { Input.mouse[button] = held; }
		public static void Mouse(Vector3 position) { Input.mousePosition = position; }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Touches(params Touch[] touches) { Input.touchList = touches; }
		public static void Acceleration(Vector3 value) { Input.acceleration = value; }
	}

	public static class Time
	{
		internal static double now, currentTime, fixedTime, fixedAccumulator, levelStart;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		internal static int frameCount;
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }

		internal static void Reset()
		{
			now = currentTime = fixedTime = fixedAccumulator = levelStart = 0;
			deltaTime = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName { get; internal set; } = "";
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void LoadLevel(int index)
		{
			LoadLevel(index < EngineHost.sceneOrder.Count ? EngineHost.sceneOrder[index] : index.ToString());
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			Engine.levelOperation = new AsyncOperation();
			return Engine.levelOperation;
		}

		/// <summary>
		/// Unity ignores Quit in the editor and writes PlayerPrefs to disk while quitting; this
		/// stub acts on Quit for every platform, and PlayerPrefs reach the file only through an
		/// explicit Save call.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.quit = true;
			Engine.RunAll("OnApplicationQuit");
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
			EngineHost.openedURLs.Add(url);
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool[] mouse = new bool[3], lastMouse = new bool[3];
		internal static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }

		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyDown(string name) { name = name.ToLowerInvariant(); return keys.Contains(name) && !lastKeys.Contains(name); }
		/// <summary>
		/// Unity looks the name up among the Input Manager's virtual buttons, but this stub treats
		/// it as a key name, so it reports true only on the frame a key of that name is first held
		/// through EngineHost.Key.
		/// </summary>
		public static bool GetButtonDown(string name) { return GetKeyDown(name); }
		/// <summary>
		/// An axis that was never set gives 0 here, whereas Unity throws an ArgumentException for
		/// an axis not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouse[button] && !lastMouse[button]; }

		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

		internal static void EndFrame()
		{
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			Array.Copy(mouse, lastMouse, 3);
		}

		internal static void Reset()
		{
			keys.Clear();
			lastKeys.Clear();
			axes.Clear();
			mouse = new bool[3];
			lastMouse = new bool[3];
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	/// <summary>Saved ints and floats, kept in a file beside the program so that a later run sees them.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string File { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (!System.IO.File.Exists(File)) return data;
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					data[p[1]] = p[0] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
				}
				return data;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return Data.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteAll() { data = new Dictionary<string, object>(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Data)
				lines.Add((p.Value is int ? "i\t" : "f\t") + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>A registered asset, else a text file under the program's Resources folder, else null.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = System.IO.File.ReadAllText(file) };
			return null;
		}

		/// <summary>
		/// Frees nothing in this stub, unlike Unity, and the operation it returns is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			EngineHost.errors.Add(Convert.ToString(message));
		}

		/// <summary>
		/// Unity logs the whole exception, but this stub keeps only the type, the message and the
		/// first stack line.
		/// </summary>
		public static void LogException(Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			LogError(e.GetType().Name + ": " + e.Message + " " + at);
		}
	}

	public static class Physics
	{
		/// <summary>The nearest collider box the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				float d = c.enabled ? c.bounds.Cast(ray) : -1;
				if (d < 0 || d >= best) continue;
				best = d;
				hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hit.collider != null;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	/// <summary>
	/// Only two keys exist here, and their numeric values differ from Unity's (Escape is 27 there),
	/// so casting ints to KeyCode does not match the engine.
	/// </summary>
	public enum KeyCode { Escape, F }
	public enum TouchPhase { Began, Moved }
	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
	public enum EventType { Repaint }
	public enum ScaleMode { ScaleAndCrop }
	public enum TextureFormat { ARGB32 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
