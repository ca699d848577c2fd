// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy, messages
// and the frame loop that a host drives. Not Unity: the least engine that runs the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed, keep;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b && this == b;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object o) => Engine.doomed.Add(o);
		public static void DontDestroyOnLoad(Object o) => o.keep = true;
		public static Object Instantiate(Object original) => Engine.Clone(original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Clone(original);
			((o as GameObject)?.transform ?? ((Component)o).transform).position = position;
			return o;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type t) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(t.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool self = true, asset;
		internal List<Component> comps = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.objects.Add(this);
		}

		internal bool Kept => keep || comps.Any(c => c.keep);
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parent is null ? !asset : transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable is sent.
		/// </summary>
		public void SetActive(bool value) => self = value;

		/// <summary>
		/// Unlike Unity, no Awake or OnEnable runs on the new component, and its Start waits for
		/// the next frame.
		/// </summary>
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			comps.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type t) => comps.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(string type) => comps.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		public Component[] GetComponentsInChildren(Type t) =>
			Tree(true).SelectMany(g => g.comps).Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray();
		public Component GetComponentInChildren(Type t) => GetComponentsInChildren(t).FirstOrDefault();
		public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
		public Component GetComponentInParent(Type t) =>
			GetComponent(t) ?? (transform.parent is null ? null : transform.parent.gameObject.GetComponentInParent(t));

		// This object and its children, depth first; with activeOnly, children switched off are left out.
		internal IEnumerable<GameObject> Tree(bool activeOnly)
		{
			yield return this;
			foreach (Transform t in transform.children.ToArray())
				if (!activeOnly || t.gameObject.self)
					foreach (GameObject g in t.gameObject.Tree(activeOnly)) yield return g;
		}

		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value, true);

		/// <summary>
		/// A tag that matches no object gives null in this stub, even when the tag is not defined,
		/// whereas Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component GetComponentInChildren(Type t) => gameObject.GetComponentInChildren(t);
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type t) => gameObject.GetComponentsInChildren(t);
		public Component GetComponentInParent(Type t) => gameObject.GetComponentInParent(t);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			Engine.Advance(c);
			if (!c.done) Engine.routines.Add(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invoker { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		// No rotation is kept; the host may tilt an object's up direction.
		public Vector3 up = Vector3.up;

		/// <summary>
		/// The world position is the parent's world position plus the local one; unlike Unity,
		/// parent scale and rotation play no part.
		/// </summary>
		public Vector3 position
		{
			get => parentT is null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT is null ? value : value - parentT.position;
		}

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
			}
		}

		public Transform root => parentT is null ? this : parentT.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only direct children match, by exact name, whereas Unity's Find also takes a path such
		/// as "a/b".
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(t => t.gameObject.name == name);
		public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		internal float until;
	}

	/// <summary>The host's side: register levels, load one, step frames.</summary>
	public static class Engine
	{
		internal class Invoker { public MonoBehaviour owner; public string method; public float next, rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invoker> invokes = new List<Invoker>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int frame;
		public static bool hasQuit;

		public static void RegisterLevel(int index, Action build) => levels[index] = build;

		/// <summary>Removes every object but those kept across loads, then builds the level.</summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject g in Roots())
				if (!g.Kept) Kill(g);
			Physics.touching.Clear();
			levels[index]();
		}

		/// <summary>A new start for a test: no objects, not even those kept across loads, time at zero, prefs and input cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Roots()) Kill(g);
			routines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear(); Physics.touching.Clear();
			Time.time = 0; hasQuit = false;
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Debug.messages.Clear();
		}

		/// <summary>Marks an object made by the host as a prefab: it lives outside the scene until cloned.</summary>
		public static GameObject Prefab(GameObject g) { g.asset = true; return g; }

		public static void Run(float seconds)
		{
			float end = Time.time + seconds - 0.001f;
			while (Time.time < end) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			// FixedUpdate runs exactly once each frame here, whereas Unity runs it on a fixed time
			// step, zero or more times a frame.
			Each("FixedUpdate");
			Physics.Step();
			Input.MouseEvents();
			Each("Update");
			foreach (Invoker i in invokes.ToArray())
			{
				if (!i.owner) invokes.Remove(i);
				else if (i.owner.gameObject.activeInHierarchy && Time.time >= i.next)
				{
					i.next += i.rate;
					Call(i.owner, i.method, null);
				}
			}
			Resume(false);
			Resume(true);
			foreach (AsyncOperation op in loads.ToArray())
				if (op.allowSceneActivation)
				{
					loads.Remove(op);
					LoadLevel(op.level);
					op.isDone = true;
				}
			foreach (Object o in doomed.ToArray())
			{
				if (o is GameObject g) Kill(g);
				else if (o is Component c) { c.destroyed = true; c.gameObject.comps.Remove(c); }
			}
			doomed.Clear();
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>();

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, method, null);
		}

		static GameObject[] Roots() => objects.Where(g => g.transform.parent is null).ToArray();

		/// <summary>
		/// Objects are only marked destroyed and dropped from the list; unlike Unity, no OnDisable
		/// or OnDestroy is sent.
		/// </summary>
		static void Kill(GameObject g)
		{
			foreach (GameObject o in g.Tree(false).ToArray())
			{
				o.destroyed = true;
				foreach (Component c in o.comps) c.destroyed = true;
				objects.Remove(o);
			}
			g.transform.parent?.children.Remove(g.transform);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
				object w = c.routine.Current;
				bool ready = w is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && frame > c.frame && (w is WaitForSeconds ? Time.time >= c.until - 0.0001f : !(w is Coroutine d) || d.done);
				if (ready) Advance(c);
				if (c.done) routines.Remove(c);
			}
		}

		internal static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogError(e);
				return;
			}
			c.frame = frame;
			if (c.routine.Current is WaitForSeconds w) c.until = Time.time + w.seconds;
		}

		/// <summary>Calls a method by name on every script of an active object, public or not.</summary>
		internal static void Send(GameObject g, string method, object value, bool require)
		{
			if (!g.activeInHierarchy) return;
			bool found = false;
			foreach (MonoBehaviour b in g.comps.ToArray().OfType<MonoBehaviour>())
				found |= Call(b, method, value);
			if (!found && require) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static bool Call(MonoBehaviour b, string method, object value)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[(type, method)] = found = list.OrderBy(m => m.GetParameters().Length).ToArray();
			}
			if (found.Length == 0) return false;
			MethodInfo mi = value != null ? found.Last() : found[0];
			try
			{
				object r = mi.Invoke(b, mi.GetParameters().Length == 0 ? null : new[] { value });
				if (r is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static Object Clone(Object original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject src = (original as GameObject) ?? ((Component)original).gameObject;
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (Component c in copy.Tree(false).SelectMany(g => g.comps))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out Object n))
							f.SetValue(c, n);
			return map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
			g.transform.parent = parent;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localScale = src.transform.localScale;
			g.transform.up = src.transform.up;
			foreach (Component c in src.comps.Skip(1))
			{
				Component k = c.Copy();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.started = false;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform t in src.transform.children)
				Copy(t.gameObject, g.transform, map);
			return g;
		}
	}
}
