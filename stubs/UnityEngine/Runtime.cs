// Stand-in for the Unity engine (not the real one): time, input, screen, prefs, log, resources, GUI, art, sound and animation state.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get { return (float)(Host.time - Host.levelStart); } }
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow }

	/// <summary>Pointer, left button and keys as fed by the host; key presses last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && Host.mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal") return 0;
			return (Host.keys.Contains(KeyCode.RightArrow) ? 1 : 0) - (Host.keys.Contains(KeyCode.LeftArrow) ? 1 : 0);
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	/// <summary>A fixed 1280 x 720 screen.</summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
		public static bool showCursor = true;
	}

	public static class Application
	{
		/// <summary>The host builds the named scene at the end of this frame.</summary>
		public static void LoadLevel(string name)
		{
			if (Host.Scenes.ContainsKey(name)) Host.pendingLevel = name;
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}
		public static void Quit() { Host.QuitRequested = true; }
	}

	/// <summary>Player preferences, kept between runs as key=value lines in PlayerPrefs.txt in the folder the game is started from.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> ints;

		/// <summary>The saved ints, read from the file on first use.</summary>
		static Dictionary<string, int> Ints
		{
			get
			{
				if (ints != null) return ints;
				ints = new Dictionary<string, int>();
				if (System.IO.File.Exists(file))
					foreach (string line in System.IO.File.ReadAllLines(file))
					{
						int eq = line.IndexOf('='), v;
						if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) ints[line.Substring(0, eq)] = v;
					}
				return ints;
			}
		}

		public static int GetInt(string key, int defaultValue) { int v; return Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Ints[key] = value; Save(); }
		public static void DeleteAll() { ints = new Dictionary<string, int>(); Save(); }

		static void Save()
		{
			var lines = new List<string>();
			foreach (var p in ints) lines.Add(p.Key + "=" + p.Value);
			System.IO.File.WriteAllLines(file, lines);
		}
	}

	/// <summary>Writes each line to standard output and keeps it in Host.Log.</summary>
	public static class Debug
	{
		public static void Log(object message) { Host.Print("" + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Host.Resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class Handheld
	{
		public static void Vibrate() { Host.Print("Handheld.Vibrate"); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
		public static readonly Texture2D whiteTexture = new Texture2D("white");
	}
	public class GUISkin : ScriptableObject { }
	public class GUIText : Behaviour { }

	/// <summary>One thing OnGUI drew this frame, kept for the host to show.</summary>
	public sealed class GuiItem
	{
		public string kind, text;
		public Rect rect;
		public Texture texture;
		public Color color;
		public override string ToString()
		{
			string what = texture != null ? "texture " + texture.name : "\"" + System.Text.RegularExpressions.Regex.Replace(text ?? "", "<[^>]*>", "") + "\"";
			return kind + " " + rect + " " + what + " " + color;
		}
	}

	/// <summary>Records labels, boxes, buttons and textures; a button is true on the frame the left button goes down inside it.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		static void Add(string kind, Rect r, string text, Texture tex) { Host.gui.Add(new GuiItem { kind = kind, rect = r, text = text, texture = tex, color = color }); }
		public static void Label(Rect position, string text) { Add("Label", position, text, null); }
		public static void Box(Rect position, string text) { Add("Box", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", position, null, image); }
		public static bool Button(Rect position, string text)
		{
			Add("Button", position, text, null);
			return Host.mouseDown && position.Contains(new Vector2(Host.mouse.x, Screen.height - Host.mouse.y));
		}
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override void OnCloned() { material = material.Copy(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Keeps the clip and play state; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>Plays the clip once; as in the engine, which times the one-shot by the clip's length, a missing clip throws.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip == null) throw new System.NullReferenceException("Object reference not set to an instance of an object");
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float speed = 1;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Clip states by name and the clip playing now.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip, wrapMode = clip.wrapMode };
		}
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			return true;
		}
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		internal override void OnCloned()
		{
			var copy = new Dictionary<string, AnimationState>();
			foreach (var kv in states) copy[kv.Key] = kv.Value.Copy();
			states = copy;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	/// <summary>With autodestruct set and nothing emitting, its object is removed.</summary>
	public class ParticleAnimator : Component
	{
		bool auto;
		public bool autodestruct
		{
			get { return auto; }
			set
			{
				auto = value;
				ParticleEmitter e = GetComponent<ParticleEmitter>();
				if (value && (e == null || !e.emit)) Destroy(gameObject);
			}
		}
	}
}
