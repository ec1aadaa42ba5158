// A plain stand-in for the Unity engine: time, input, screen, GUI, scenes, saved settings, random
// numbers, and the frame loop that the start program drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using static System.FormattableString;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The length of one frame before timeScale.</summary>
		internal const float frame = 0.02f;

		public static float timeScale = 1;

		public static float time { get; internal set; }
		public static float deltaTime => frame * timeScale;
	}

	public enum KeyCode { Return, LeftAlt, RightAlt }

	/// <summary>Keys and buttons by name ("escape", "d", "Fire1", KeyCode names) and the mouse, as the start
	/// program holds them.</summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		internal static Vector2 mouse;

		internal static string Key(string name) => name.Replace(" ", "").ToLowerInvariant();

		public static bool GetKey(string name) => held.Contains(Key(name));
		public static bool GetKey(KeyCode key) => GetKey(key.ToString());
		public static bool GetKeyDown(string name) => GetKey(name) && !heldBefore.Contains(Key(name));
		public static bool GetButton(string name) => GetKey(name);
		public static float GetAxis(string name) => name == "Mouse X" ? mouse.x : name == "Mouse Y" ? mouse.y : 0;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768, sleepTimeout = -2;
		public static bool fullScreen, lockCursor, showCursor = true;
	}

	public enum ScaleMode { ScaleToFit }

	/// <summary>Records each call as a line of the frame's screen. A Button returns true on the frame whose
	/// pending click names its caption; as in Unity, a frame that handled a click is drawn again.</summary>
	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		internal static string click;
		internal static bool clicked;

		public static GUISkin skin;

		public static bool Button(Rect position, string text)
		{
			drawn.Add("button \"" + text + "\" " + position);
			if (click != text)
				return false;
			click = null;
			clicked = true;
			return true;
		}

		public static void Label(Rect position, string text) => drawn.Add("label \"" + text + "\" " + position);

		public static void Box(Rect position, string text) => drawn.Add("box \"" + text + "\" " + position);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend = true) => drawn.Add("texture " + image?.name + " " + position);

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			drawn.Add(Invariant($"slider {value:0.0} from {bottomValue} to {topValue} {position}"));
			return value;
		}
	}

	public static class Application
	{
		internal static int? next;
		internal static bool quitting, quitCancelled;

		public static int loadedLevel { get; internal set; }

		/// <summary>Replaces the scene before the next frame.</summary>
		public static void LoadLevel(int index) => next = index;
		public static void LoadLevel(string name) => next = Engine.scenes.FindIndex(s => s.name == name);

		public static void Quit()
		{
			quitCancelled = false;
			foreach (MonoBehaviour behaviour in Engine.Live<MonoBehaviour>())
				behaviour.Send("OnApplicationQuit");
			quitting = !quitCancelled;
		}

		public static void CancelQuit() => quitCancelled = true;
	}

	/// <summary>Kept in a file in the working directory, so that they last between runs.</summary>
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";

		private static Dictionary<string, int> Load() => File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		private static void Save(Dictionary<string, int> prefs) => File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));

		public static int GetInt(string key) => Load().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			Save(prefs);
		}

		public static void DeleteKey(string key)
		{
			Dictionary<string, int> prefs = Load();
			prefs.Remove(key);
			Save(prefs);
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>max is left out.</summary>
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = generator.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(generator.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}

	/// <summary>What the start program uses in the engine's place: scenes in build order, frames, input,
	/// and the screen read as text.</summary>
	public static class Engine
	{
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject target, float time)> doomed = new List<(GameObject, float)>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>True once Application.Quit was not cancelled.</summary>
		public static bool quitting => Application.quitting;

		/// <summary>Sets the scenes in build order and loads the first.</summary>
		public static void Register(params (string name, Action build)[] buildOrder)
		{
			scenes = buildOrder.ToList();
			Application.quitting = false;
			Load(0);
		}

		/// <summary>Takes an object out of the scene, to be instantiated.</summary>
		public static GameObject Prefab(GameObject original)
		{
			objects.Remove(original);
			return original;
		}

		/// <summary>Loads the scene now, ready for its first frame.</summary>
		public static void Load(string name)
		{
			Application.LoadLevel(name);
			Load(Application.next.Value);
		}

		/// <summary>Runs seconds of frames, at least one, holding the keys (joined with +) and moving the mouse
		/// by mouseX, mouseY each frame; all are released after.</summary>
		public static void Run(float seconds, string keys = "", float mouseX = 0, float mouseY = 0)
		{
			Input.held = new HashSet<string>(keys.Split('+', StringSplitOptions.RemoveEmptyEntries).Select(Input.Key));
			Input.mouse = new Vector2(mouseX, mouseY);
			for (int frames = Math.Max(1, (int)Math.Round(seconds / Time.frame)); frames > 0 && !quitting; frames--)
				Step();
			Input.held.Clear();
			Input.heldBefore.Clear();
			Input.mouse = new Vector2(0, 0);
		}

		/// <summary>Clicks the button of that caption on the next frame and, unless that loads a scene or quits,
		/// runs one more frame to show what it did; false when the screen shows no such button.</summary>
		public static bool Click(string caption)
		{
			if (!GUI.drawn.Any(call => call.StartsWith("button \"" + caption + "\"")))
				return false;
			GUI.click = caption;
			Run(0);
			GUI.click = null;
			if (Application.next == null && !quitting)
				Run(0);
			return true;
		}

		private static void Step()
		{
			if (Application.next is int index)
				Load(index);
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
				if (behaviour.gameObject.active)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			Send("Update");
			Physics();
			GUI.drawn.Clear();
			GUI.clicked = false;
			Send("OnGUI");
			if (GUI.clicked)
			{
				GUI.drawn.Clear();
				Send("OnGUI");
			}
			foreach ((GameObject target, float time) in doomed.Where(d => d.time <= Time.time).ToList())
			{
				doomed.Remove((target, time));
				target.removed = true;
				objects.Remove(target);
			}
			Input.heldBefore = new HashSet<string>(Input.held);
		}

		/// <summary>The scene, the frame's GUI calls, the active GUITexts and GUITextures, the music, and each
		/// active collider with its position.</summary>
		public static string Read()
		{
			StringBuilder screen = new StringBuilder(Invariant($"== {scenes[Application.loadedLevel].name}, {Time.time:0.00} s"));
			screen.AppendLine((Application.next is int next ? ", loading " + scenes[next].name : "") + (Time.timeScale == 0 ? ", paused" : "") + (Screen.fullScreen ? ", full screen" : "") + (Screen.lockCursor ? ", cursor locked" : ""));
			foreach (string call in GUI.drawn)
				screen.AppendLine("gui " + call);
			foreach (GUIText text in Live<GUIText>())
				screen.AppendLine("text " + text.gameObject.name + ": " + text.text?.Replace("\n", " | "));
			foreach (GUITexture texture in Live<GUITexture>())
				screen.AppendLine(Invariant($"guitexture {texture.texture?.name}: alpha {texture.color.a:0.00}"));
			if (Camera.main?.audio is AudioSource music && music.isPlaying)
				screen.AppendLine("music " + music.clip?.name);
			foreach (Collider collider in Live<Collider>())
				screen.AppendLine("body " + collider.gameObject.name + " " + collider.transform.position);
			return screen.ToString();
		}

		internal static List<T> Live<T>() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToList();

		private static void Load(int index)
		{
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			GUI.drawn.Clear();
			Application.next = null;
			Application.loadedLevel = index;
			scenes[index].build();
		}

		private static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
				if (behaviour.started && behaviour.gameObject.active)
					behaviour.Send(message);
		}

		private static void Tell(Collider receiver, string message, object argument)
		{
			foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
				behaviour.Send(message, argument);
		}

		/// <summary>Moves the bodies, then tells both colliders of each pair that begins to overlap, where one
		/// has a Rigidbody: OnTriggerEnter if either is a trigger, else OnCollisionEnter.</summary>
		private static void Physics()
		{
			foreach (Rigidbody body in Live<Rigidbody>())
			{
				body.transform.position += body.velocity * Time.deltaTime;
				float spin = body.angularVelocity.magnitude * Time.deltaTime;
				if (spin > 0)
					body.transform.rotation = Quaternion.AngleAxis(spin * 180 / (float)Math.PI, body.angularVelocity) * body.transform.rotation;
			}
			List<Collider> colliders = Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					float reach = a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x;
					if (!(a.rigidbody || b.rigidbody) || (a.transform.position - b.transform.position).magnitude >= reach)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || !a.gameObject.active || !b.gameObject.active)
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a, "OnTriggerEnter", b);
						Tell(b, "OnTriggerEnter", a);
					}
					else
					{
						Tell(a, "OnCollisionEnter", new Collision { collider = b });
						Tell(b, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}
	}
}
