// Stand-in for the Unity engine (UnityEngine): only the members that src/ and the start call, with
// just enough engine to run the scripts: objects, lifecycle, scaled time, invokes, coroutines,
// messages, scene loads and sphere trigger overlaps. No rendering, no forces, no editor.
// Engine is the host's side: the start registers its scenes there and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static double now;
		internal static int? pending;
		internal static AsyncOperation loading;
		internal static List<(GameObject g, double at)> doomed = new List<(GameObject, double)> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal class Invocation { public MonoBehaviour owner; public string name; public double due; public float rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public AsyncOperation op; }

		/// <summary>Destroys every object and forgets all timers, so that a run starts anew.</summary>
		public static void Reset ()
		{
			foreach (var g in objects.ToList ()) Kill (g);
			invokes.Clear (); routines.Clear (); contacts.Clear (); doomed.Clear ();
			pending = null; quit = false; Time.timeScale = 1; AudioListener.pause = false; Input.keys.Clear ();
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / Step) && !quit; i++) Frame ();
		}

		public static void Frame ()
		{
			// Here deltaTime is always the fixed Step times timeScale (0.02 s at scale 1, 0 while
			// paused), unlike Unity, where it is the measured duration of the last frame.
			Time.deltaTime = Step * Time.timeScale;
			now = Math.Round (now + Time.deltaTime, 6);
			Starts ();
			foreach (var b in Live ().Where (x => x.started)) if (b.gameObject.activeInHierarchy) Call (b, "Update");
			Starts ();
			if (Time.timeScale > 0) Physics ();
			for (Invocation i; (i = invokes.Where (v => v.due <= now).OrderBy (v => v.due).FirstOrDefault ()) != null;) {
				if (i.rate > 0) i.due += i.rate; else invokes.Remove (i);
				if (i.owner.dead) invokes.Remove (i); else Call (i.owner, i.name);
			}
			foreach (var r in routines.ToList ()) {
				if (r.owner.dead || !r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if ((r.op != null ? r.op.isDone : now >= r.until) && !Resume (r)) routines.Remove (r);
			}
			foreach (var d in doomed.Where (d => d.at <= now).ToList ()) { doomed.Remove (d); Kill (d.g); }
			if (pending is int level) {
				pending = null;
				foreach (var g in objects.Where (g => !Root (g).keep).ToList ()) Kill (g);
				scenes[level] ();
				Application.loadedLevel = level;
				if (loading != null) loading.isDone = true;
				Console.WriteLine ("Scene " + level + " loaded");
				Starts ();
			}
		}

		/// <summary>Start runs once before a behaviour's first Update, and before physics sees it.</summary>
		static void Starts ()
		{
			for (MonoBehaviour b; (b = Live ().FirstOrDefault (x => !x.started)) != null;) {
				b.started = true;
				Call (b, "Start");
			}
		}

		static List<MonoBehaviour> Live () =>
			objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();

		static GameObject Root (GameObject g) => g.transform.parent == null ? g : Root (g.transform.parent.gameObject);

		/// <summary>Calls a method by name, whatever its visibility; a coroutine method is started.</summary>
		internal static void Call (Component c, string name, params object[] args)
		{
			var key = (c.GetType (), name, args.Length);
			if (!methods.TryGetValue (key, out var m))
				methods[key] = m = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args.Length);
			if (m?.Invoke (c, args) is IEnumerator e) ((MonoBehaviour)c).StartCoroutine (e);
		}

		internal static void Wake ()
		{
			foreach (var c in objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (c => !c.awoken).ToList ()) {
				c.awoken = true;
				Call (c, "Awake");
			}
		}

		internal static void Kill (GameObject g)
		{
			if (g.dead) return;
			var children = objects.Where (o => o.transform.parent == g.transform).ToList ();
			g.dead = true;
			objects.Remove (g);
			foreach (var child in children) Kill (child);
			foreach (var c in g.components) {
				c.dead = true;
				if (c.awoken) Call (c, "OnDestroy");
			}
		}

		internal static void Start (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Resume (r)) routines.Add (r);
		}

		static bool Resume (Routine r)
		{
			if (!r.body.MoveNext ()) return false;
			r.op = r.body.Current as AsyncOperation;
			r.until = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}

		/// <summary>One physics step: sphere overlaps between active colliders, one side with a Rigidbody.</summary>
		static void Physics ()
		{
			var all = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Collider> ().ToList ();
			var touching = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (a.GetComponent<Rigidbody> () == null && b.GetComponent<Rigidbody> () == null) continue;
					if ((a.transform.position - b.transform.position).sqrMagnitude >= (a.radius + b.radius) * (a.radius + b.radius)) continue;
					touching.Add ((a, b));
					bool first = !contacts.Contains ((a, b));
					if (!a.isTrigger && !b.isTrigger) {
						// Solid pairs get only OnCollisionEnter in this stub; Unity also sends
						// OnCollisionStay while they touch and OnCollisionExit when they part.
						if (first) Both (a, b, "OnCollisionEnter", c => new Collision { collider = c });
					} else {
						if (first) Both (a, b, "OnTriggerEnter", c => c);
						Both (a, b, "OnTriggerStay", c => c);
					}
				}
			foreach (var (a, b) in contacts.Except (touching))
				if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
					Both (a, b, "OnTriggerExit", c => c);
			contacts = touching;
		}

		static void Both (Collider a, Collider b, string message, Func<Collider, object> arg)
		{
			foreach (var c in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Call (c, message, arg (b));
			foreach (var c in b.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Call (c, message, arg (a));
		}
	}

	public class Object
	{
		public string name;
		internal bool dead;

		static bool Gone (Object o) => (object)o == null || o.dead;
		public static implicit operator bool (Object o) => !Gone (o);
		public static bool operator == (Object a, Object b) => Gone (a) ? Gone (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => base.GetHashCode ();

		static GameObject Owner (Object o) => o as GameObject ?? ((Component)o).gameObject;
		/// <summary>
		/// Destroying a component here removes its whole GameObject, unlike Unity, which removes
		/// only that component.
		/// </summary>
		public static void Destroy (Object o, float delay = 0) => Engine.doomed.Add ((Owner (o), Engine.now + delay));
		public static void DestroyImmediate (Object o) => Engine.Kill (Owner (o));
		public static void DontDestroyOnLoad (Object o) => Owner (o).keep = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;
		Transform own;
		public Transform transform => dead ? throw new InvalidOperationException (name + " has been destroyed") : own;
		internal bool keep;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			own = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && !dead && (own.parent == null || own.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value) Engine.Wake ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			if (own != null && activeInHierarchy) Engine.Wake ();
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		public bool CompareTag (string t) => tag == t;
		/// <summary>
		/// A message that no component handles does nothing in this stub, unlike Unity, whose
		/// SendMessage by default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage (string message)
		{
			foreach (var c in components.ToList ()) Engine.Call (c, message);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.name == name);
		public static GameObject FindGameObjectWithTag (string t) => FindGameObjectsWithTag (t).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string t) => Engine.objects.Where (g => g.activeInHierarchy && g.tag == t).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public bool CompareTag (string t) => gameObject.CompareTag (t);
		public void SendMessage (string message) => gameObject.SendMessage (message);
	}

	public class MonoBehaviour : Component
	{
		public void Invoke (string method, float delay) => InvokeRepeating (method, delay, 0);
		public void InvokeRepeating (string method, float delay, float rate) =>
			Engine.invokes.Add (new Engine.Invocation { owner = this, name = method, due = Engine.now + delay, rate = rate });
		public void CancelInvoke () => Engine.invokes.RemoveAll (i => i.owner == this);
		public void CancelInvoke (string method) => Engine.invokes.RemoveAll (i => i.owner == this && i.name == method);
		public void StartCoroutine (IEnumerator routine) => Engine.Start (this, routine);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.Inverse () * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.Inverse () * value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;

		public void Translate (Vector3 v) => position = position + rotation * v;
		public void Rotate (Vector3 euler) => Rotate (euler.x, euler.y, euler.z);
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);

		public void LookAt (Transform target)
		{
			var d = target.position - position;
			if (d.sqrMagnitude == 0) return;
			rotation = Quaternion.Euler (-MathF.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) / Mathf.Deg2Rad, MathF.Atan2 (d.x, d.z) / Mathf.Deg2Rad, 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public int order;
		public HeaderAttribute (string header) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	public class SerializeField : Attribute { }
}
