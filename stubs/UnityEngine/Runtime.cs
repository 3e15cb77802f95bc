// A plain stand-in for the Unity engine, not the engine: camera, screen, input, time, rendering,
// sound, animation, GUI labels, PlayerPrefs and the application, with only the members that the
// game's scripts and the host in example/ use. Nothing is drawn or heard: the host shows the state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera whose view has the screen's aspect.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		Vector2 HalfView => new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize);

		public Vector3 ViewportToWorldPoint(Vector3 v) => new Vector3(
			transform.position.x + (v.x * 2 - 1) * HalfView.x, transform.position.y + (v.y * 2 - 1) * HalfView.y, transform.position.z + v.z);
		public Vector3 WorldToViewportPoint(Vector3 w) => new Vector3(
			((w.x - transform.position.x) / HalfView.x + 1) / 2, ((w.y - transform.position.y) / HalfView.y + 1) / 2, w.z - transform.position.z);
		public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
	}

	public static class Screen
	{
		public static int width = 540, height = 960;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	/// <summary>The finger (mouse button 0) and the keys, set by the host for each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, button;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
		public static bool GetMouseButton(int b) => b == 0 && button;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int renderedFrameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public class Renderer : Behaviour
	{
		// Enabled, active and inside the camera's view, its extent taken from its scale.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.Live || cam == null) return false;
				Vector3 low = cam.WorldToViewportPoint(transform.position - transform.localScale / 2);
				Vector3 high = cam.WorldToViewportPoint(transform.position + transform.localScale / 2);
				return Math.Max(low.x, high.x) >= 0 && Math.Min(low.x, high.x) <= 1 && Math.Max(low.y, high.y) >= 0 && Math.Min(low.y, high.y) <= 1;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Plays from Play until Stop or until the clip's length has passed.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float played;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; played = 0; }
		public void Stop() => isPlaying = false;
		internal void Advance(float seconds) { if (isPlaying && (played += seconds) >= clip.length) isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => state == name;
	}

	/// <summary>Keeps each layer's state, whose normalized time advances over the state's length.</summary>
	public class Animator : Behaviour
	{
		/// <summary>Each state's length in seconds, as its clip would give it; 1 when not named.</summary>
		public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
		Dictionary<int, AnimatorStateInfo> layers = new Dictionary<int, AnimatorStateInfo>();
		Dictionary<string, int> integers = new Dictionary<string, int>();

		public void Play(string stateName, int layer, float normalizedTime = 0) =>
			layers[layer] = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => layers.TryGetValue(layer, out AnimatorStateInfo s) ? s : default;
		public void SetInteger(string name, int value) => integers[name] = value;

		internal void Advance(float dt)
		{
			foreach (int layer in layers.Keys.ToList())
			{
				AnimatorStateInfo s = layers[layer];
				s.normalizedTime += dt / (stateLengths.TryGetValue(s.state, out float length) ? length : 1);
				layers[layer] = s;
			}
		}

		internal override Component Clone(GameObject go)
		{
			var c = (Animator)base.Clone(go);
			c.layers = new Dictionary<int, AnimatorStateInfo>(layers);
			c.integers = new Dictionary<string, int>(integers);
			return c;
		}
	}

	/// <summary>Nothing is drawn, so playing has nothing to do.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool enableEmission = true;
		public void Play() { }
	}

	public class GUIStyleState
	{
		public Color textColor = new Color(0, 0, 0);
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Keeps the labels drawn in the frame, with their colour, for the host to show.</summary>
	public static class GUI
	{
		public static readonly List<(Rect rect, string text, Color color)> labels = new List<(Rect, string, Color)>();
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text, style.normal.textColor));
	}

	/// <summary>Int and float values by key; Save writes them to the file that the host names in Load.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
		}

		public static void Save() => File.WriteAllLines(file, values.Select(kv =>
			kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
	}

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static int targetFrameRate;
		public static Action quitting;
		public static void Quit() => quitting?.Invoke();
	}

	public static class Handheld
	{
		/// <summary>How often the phone has vibrated, for the host to show.</summary>
		public static int vibrations;
		public static void Vibrate() => vibrations++;
	}

	public static class Shader
	{
		public static void WarmupAllShaders() { }
	}
}

namespace UnityEngine.UI
{
	internal class Namespace { }
}

namespace UnityEngine.SceneManagement
{
	internal class Namespace { }
}
