// The host's part: starts the scene, runs frames of 0.02 s with the finger where a command puts it,
// and shows what the screen would: a status line after each command, and everything visible on `look`.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Game
{
	public const float FrameTime = 0.02f;
	static int frames;

	public static void Start(string prefsFile, int? seed, bool debug)
	{
		// Without a seed the generator is left as it was, so runs differ; prefs, seed and debug
		// flag are all set before Scene.Build.
		Engine.Reset();
		PlayerPrefs.Load(prefsFile);
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		UnityEngine.Debug.isDebugBuild = debug;
		// Status reports t from this count, so time restarts at 0 on each Start and paused frames
		// count too.
		frames = 0;
		Scene.Build();
	}

	// In the engine the intro clip sets Intro.trigger at its end; here the host does it.
	public static void Frame(bool down = false, bool held = false, float x = 0, float y = 0, bool escape = false)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.buttonDown = down;
		Input.button = held;
		Input.keys.Clear();
		if (escape) Input.keys.Add(KeyCode.Escape);
		Engine.Frame(FrameTime);
		frames++;
		// Checked after Engine.Frame, so Intro can only react to the trigger on the following
		// frame.
		foreach (Intro intro in UnityEngine.Object.FindObjectsOfType<Intro>())
		{
			AnimatorStateInfo state = intro.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			if (state.IsName("intro") && state.normalizedTime >= 1) intro.trigger = true;
		}
	}

	public static void Tap(float x, float y) => Frame(true, true, x, y);
	public static void Key() => Frame(escape: true);

	public static void Hold(float x, float y, float seconds)
	{
		// At least one frame, even for 0 seconds; only the first frame is a press, the rest keep
		// the button held.
		for (int i = 0; i < Math.Max(1, Frames(seconds)); i++) Frame(i == 0, true, x, y);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Frames(seconds); i++) Frame();
	}

	/// <summary>
	/// Rounds to whole frames: 0.5 s gives 25, and 0.01 s or less gives 0, so Wait then runs no
	/// frame.
	/// </summary>
	static int Frames(float seconds) => (int)Math.Round(seconds / FrameTime);

	public static string Pixels(Vector3 world)
	{
		Vector3 v = Camera.main.WorldToScreenPoint(world);
		return "(" + Math.Round(v.x) + "," + Math.Round(v.y) + ")";
	}

	/// <summary>
	/// Rich-text tags are stripped; only exact red and white get a name, any other colour is
	/// printed as RGBA.
	/// </summary>
	static string Label((Rect rect, string text, Color color) label) =>
		"\"" + Regex.Replace(label.text, "<[^>]*>", "") + "\" " + (label.color.Equals(Color.red) ? "red" : label.color.Equals(Color.white) ? "white" : label.color.ToString());

	public static string Status()
	{
		PlayerScript player = GameObject.Find("Player").GetComponent<PlayerScript>();
		// The shown panel is the first whose position lies inside the viewport; a panel parked out
		// of view reads as none.
		GameObject panel = GameObject.Find("UI").GetComponent<UIManager>().panels.FirstOrDefault(p => Shows(p.transform.position));
		// Invariant culture keeps a decimal point in t whatever the machine's locale.
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} score={1} combo={2} player={3}{4} panel={5}{6}",
			frames * FrameTime, GUI.labels.Count > 0 ? Label(GUI.labels[0]) : "hidden", player.combo, Pixels(player.transform.position),
			player.isDashing ? " dashing" : "", panel ? panel.name : "none", Time.timeScale == 0 ? " paused" : "");
	}

	static bool Shows(Vector3 world)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(world);
		// The edges count as inside.
		return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
	}

	// Each visible object with its place in screen pixels, its sprite or text and colour; the labels, sounds and vibrations.
	public static string Look()
	{
		var text = new StringBuilder();
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => r.isVisible))
		{
			TextMesh mesh = r.GetComponent<TextMesh>();
			// A TextMesh wins over a sprite; a renderer with neither shows only its name and
			// place. Line breaks become " / " to keep one object per line.
			string shows = mesh != null ? "\"" + mesh.text.Replace("\n", " / ") + "\" " + mesh.color
				: r is SpriteRenderer sprite ? (sprite.sprite ? sprite.sprite.name : "no sprite") + " " + sprite.color : "";
			text.AppendLine("  " + r.name + " " + Pixels(r.transform.position) + " " + shows);
		}
		text.AppendLine("labels: " + string.Join(", ", GUI.labels.Select(Label)));
		var sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name);
		text.AppendLine("sounds: " + string.Join(", ", sounds) + (AudioListener.volume == 0 ? " (muted)" : ""));
		text.AppendLine("vibrations: " + Handheld.vibrations);
		return text.ToString();
	}
}

public static class Program
{
	const string Usage = "commands: tap X Y, hold X Y S, key escape, wait S, look, quit";

	public static void Main(string[] args)
	{
		int seedAt = Array.IndexOf(args, "--seed");
		// --seed counts only when a number follows it; --debug anywhere in the arguments sets the
		// debug flag.
		Game.Start("playerprefs.txt", seedAt >= 0 && seedAt + 1 < args.Length ? int.Parse(args[seedAt + 1]) : (int?)null, args.Contains("--debug"));
		bool quit = false;
		// Set when the game quits, so the loop stops after the command that caused it.
		Application.quitting += () => quit = true;
		Console.WriteLine(Usage);
		Console.WriteLine(Game.Status());
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float At(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
			// A coordinate must lie within the screen, both ends included.
			float Pixel(int i, int size) => At(i) >= 0 && At(i) <= size ? At(i) : throw new FormatException();
			// A missing word throws IndexOutOfRangeException and a bad or off-screen number
			// FormatException; both print the usage and the loop goes on, while other exceptions
			// end the program.
			try
			{
				switch (w.Length > 0 ? w[0] : "")
				{
					// Blank lines and quit print no status line.
					case "": continue;
					case "tap": Game.Tap(Pixel(1, Screen.width), Pixel(2, Screen.height)); break;
					case "hold": Game.Hold(Pixel(1, Screen.width), Pixel(2, Screen.height), At(3)); break;
					case "key" when w.Length == 2 && w[1] == "escape": Game.Key(); break;
					case "wait": Game.Wait(At(1)); break;
					case "look": Console.Write(Game.Look()); break;
					case "quit": quit = true; continue;
					default: throw new FormatException();
				}
				Console.WriteLine(Game.Status());
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("cannot read \"" + line + "\"; " + Usage);
			}
		}
	}
}
