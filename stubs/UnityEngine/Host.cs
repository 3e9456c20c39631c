// Stand-in for the Unity engine (not the real one): the host's side, not Unity API. The player registers
// scene builders and resources, loads a scene, feeds input, steps frames and reads the screen record.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Seconds of game time in one frame (also the physics step).</summary>
		public const float FrameTime = 0.02f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		public static readonly List<string> Log = new List<string>();
		/// <summary>Where log lines go besides Log; standard output unless set otherwise.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static string SceneName;
		public static bool QuitRequested;

		internal static double time, levelStart;
		internal static int frame;
		internal static Vector3 mouse;
		internal static bool mouseHeld, mouseDown;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static List<GuiItem> gui = new List<GuiItem>();
		static List<GuiItem> lastGui = new List<GuiItem>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool loading;
		internal static string pendingLevel;

		internal sealed class Pending
		{
			internal readonly MonoBehaviour owner; internal readonly string method; internal readonly double at;
			internal Pending(MonoBehaviour owner, string method, double at) { this.owner = owner; this.method = method; this.at = at; }
		}

		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static IList<GuiItem> Screen { get { return lastGui; } }
		public static Vector3 MousePosition { get { return mouse; } set { mouse = value; } }
		/// <summary>Presses the left button; the press counts on the next frame.</summary>
		public static void MouseDown() { mouseHeld = true; mouseDown = true; }
		public static void MouseUp() { mouseHeld = false; }
		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>Clears the scene, time, input, prefs and log, and seeds Random.</summary>
		public static void Reset(int seed)
		{
			ClearScene();
			time = levelStart = 0; frame = 0;
			Time.timeScale = 1;
			mouse = Vector3.zero; mouseHeld = mouseDown = false; keys.Clear();
			PlayerPrefs.DeleteAll(); Log.Clear(); Resources.Clear();
			QuitRequested = false; pendingLevel = null; SceneName = null;
			Random.seed = seed;
		}

		static void ClearScene()
		{
			foreach (GameObject go in roots.ToArray()) Kill(go);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			touching.Clear(); Physics.ignored.Clear();
			gui = new List<GuiItem>(); lastGui = gui;
		}

		/// <summary>Builds the named scene: its objects first, then Awake on the active ones.</summary>
		public static void LoadScene(string name)
		{
			ClearScene();
			SceneName = name;
			levelStart = time;
			loading = true;
			try { Scenes[name](); }
			finally { loading = false; }
			foreach (GameObject go in roots.ToArray()) Wake(go);
			Print("scene " + name);
		}

		/// <summary>Marks a built object as a prefab: out of the scene, never run.</summary>
		public static void Prefab(GameObject go)
		{
			roots.Remove(go);
			MarkAsset(go);
		}
		static void MarkAsset(GameObject g)
		{
			g.asset = true;
			foreach (Component c in g.components) if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			foreach (Transform t in g.transform.children) MarkAsset(t.gameObject);
		}

		/// <summary>Every active object of the scene, parents before children.</summary>
		public static IEnumerable<GameObject> AllActive()
		{
			var stack = new Stack<Transform>();
			foreach (GameObject r in roots.ToArray().Reverse()) stack.Push(r.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (t.destroyed || !t.gameObject.activeSelf) continue;
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in AllActive().ToList())
				foreach (Component c in go.components)
					if (c is Collider && !c.destroyed && ((Collider)c).enabled) yield return (Collider)c;
		}

		/// <summary>Runs the given seconds of game time, frame by frame, until the game quits.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}

		/// <summary>One frame: Start, physics, Update, Invoke, coroutines, OnGUI, then removals and a pending scene load.</summary>
		public static void Step()
		{
			frame++;
			time += FrameTime * Time.timeScale;
			foreach (MonoBehaviour b in Live())
				if (!b.started) { b.started = true; Message(b, "Start", null); }
			// Physics advances exactly once per frame and this loop sends no FixedUpdate, unlike
			// Unity, which runs physics on its own fixed clock and calls FixedUpdate on each step.
			PhysicsStep();
			// Only Update is sent; Unity also sends LateUpdate after all Updates, which this loop
			// does not.
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "Update", null);
			foreach (Pending p in invokes.ToArray())
			{
				if (p.owner.destroyed) { invokes.Remove(p); continue; }
				if (time + 1e-6 < p.at) continue;
				invokes.Remove(p);
				MethodInfo m = FindMethod(p.owner.GetType(), p.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
				else Call(p.owner, m, null);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) { coroutines.Remove(c); continue; }
				if (Ready(c)) Advance(c);
			}
			gui = new List<GuiItem>();
			// OnGUI is called once per frame here, while Unity calls it at least twice per frame,
			// for layout and repaint, plus once for each input event.
			foreach (MonoBehaviour b in Live())
				if (b.started) { GUI.color = Color.white; Message(b, "OnGUI", null); }
			lastGui = gui;
			mouseDown = false; keys.Clear();
			foreach (Object o in pendingDestroy.ToArray()) Kill(o);
			pendingDestroy.Clear();
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadScene(l); }
		}

		static List<MonoBehaviour> Live()
		{
			return behaviours.Where(b => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy).ToList();
		}

		static void PhysicsStep()
		{
			float dt = FrameTime * Time.timeScale;
			foreach (GameObject go in AllActive().ToList())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) { if (rb != null) rb.force = Vector3.zero; continue; }
				ConstantForce cf = go.GetComponent<ConstantForce>();
				Vector3 f = rb.force;
				if (cf != null && cf.enabled) f = f + go.transform.rotation * cf.relativeForce;
				// No gravity, mass or drag is applied here: velocity changes only by force times
				// the step, unlike a Unity Rigidbody, which falls under gravity by default.
				rb.velocity = rb.velocity + f * dt;
				rb.force = Vector3.zero;
				go.transform.position = go.transform.position + rb.velocity * dt;
			}
			List<Collider> all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb) || Physics.ignored.Contains((a, b))) continue;
					// Touching pairs are only reported and never pushed apart, so bodies pass
					// through each other, unlike Unity, which separates non-trigger colliders on
					// contact.
					if (!Physics.Touch(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Vector3 pa = a.Closest(b.Center), pb = b.Closest(pa), point = (pa + pb) * 0.5f;
					Vector3 n = (a.Center - b.Center).normalized;
					if (n.magnitude < 0.5f) n = Vector3.up;
					// Only OnCollisionEnter is sent, once when a pair starts touching; Unity also
					// sends OnCollisionStay and OnCollisionExit.
					Collide(a.gameObject, b, point, n);
					Collide(b.gameObject, a, point, -n);
				}
			touching = now;
		}

		static void Collide(GameObject self, Collider other, Vector3 point, Vector3 normal)
		{
			var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
			foreach (Component c in self.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).awoken) Message((MonoBehaviour)c, "OnCollisionEnter", collision);
		}

		/// <summary>Calls a lifecycle method if the script has one.</summary>
		static void Message(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
			if (m != null) Run(b, m, arg == null ? null : new[] { arg });
		}

		/// <summary>Calls the method; one that returns an IEnumerator is started as a coroutine, as the engine does.</summary>
		static void Run(MonoBehaviour b, MethodInfo m, object[] args)
		{
			IEnumerator routine = Call(b, m, args) as IEnumerator;
			if (routine != null) StartCoroutine(b, routine);
		}

		/// <summary>Awake on each behaviour of an active scene object and its children that has not woken yet.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading || go.asset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.awoken) continue;
				b.awoken = true;
				// Only Awake is sent here; Unity also sends OnEnable right after Awake.
				Message(b, "Awake", null);
			}
			foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				return;
			}
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			// Destroyed behaviours get no OnDisable or OnDestroy call here; Unity sends both
			// before it removes them.
			foreach (Component c in go.components) { c.destroyed = true; if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c); }
			go.destroyed = true;
		}

		// ---- messages

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>A method of the script or its bases by name and parameter count, private ones included.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, parameters), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			methods[(type, name, parameters)] = found;
			return found;
		}

		/// <summary>Calls a script method; an exception is logged, as the engine does, and play goes on.</summary>
		internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Print("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + m.Name);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Deliver(go, name, value, hasValue, false) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Calls the named method on each script of the object (and of its children when broadcasting).</summary>
		internal static bool Deliver(GameObject go, string name, object value, bool hasValue, bool children)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo one = FindMethod(b.GetType(), name, 1), none = FindMethod(b.GetType(), name, 0);
				if (hasValue && one != null && (value == null || one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				{
					received = true;
					Run(b, one, new[] { value });
				}
				else if (none != null)
				{
					received = true;
					Run(b, none, null);
				}
				else if (one != null)
				{
					received = true;
					Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": calling it with " + (hasValue ? "a " + value.GetType().Name : "no parameters") + " but the function requires a " + one.GetParameters()[0].ParameterType.Name + ".");
				}
			}
			if (children)
				foreach (Transform t in go.transform.children.ToArray())
					if (t.gameObject.activeSelf) received |= Deliver(t.gameObject, name, value, hasValue, true);
			return received;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine, done = routine == null };
			if (!c.done) { coroutines.Add(c); Advance(c); }
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return false; }
			if (frame < c.resumeFrame) return false;
			if (c.wait is WaitForSeconds) return time + 1e-6 >= c.resumeAt;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			return true;
		}

		/// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Print("Exception: " + e.GetType().Name + ": " + e.Message + " in coroutine of " + c.owner.GetType().Name);
				more = false;
			}
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			c.resumeFrame = frame + 1;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) { c.resumeAt = time + w.seconds; c.resumeFrame = frame; }
		}

		// ---- copies

		static readonly Assembly engine = typeof(Host).Assembly;

		/// <summary>Copies an object, its components and children; references inside the copy point at the copies.</summary>
		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = Copy(source, null, map);
			foreach (var pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				CopyFields(from, (Component)pair.Value, map);
			}
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			bool was = loading;
			loading = true;
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform t in source.transform.children) Copy(t.gameObject, copy.transform, map);
			loading = was;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour fb = from as Behaviour;
			if (fb != null) ((Behaviour)to).enabled = fb.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = t.Assembly == engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)));
					if (!serialized) continue;
					object v = f.GetValue(from);
					Object o = v as Object;
					if (!(o is null) && map.ContainsKey(o)) v = map[o];
					f.SetValue(to, v);
				}
			to.OnCloned();
		}

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Output != null) Output(line);
		}
	}
}
