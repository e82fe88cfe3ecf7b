// Stand-in for the Unity 4 player loop: scenes, prefabs, Instantiate/Destroy, the life cycle messages,
// SendMessage, coroutines, triggers and mouse events, one fixed 1/60 s frame at a time. Not Unity's code.
// The public members of Engine are the host's calls (example/ and tests/), which Unity makes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public string method; public float at, repeat; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static long counter;
		static int building;
		static string pendingLevel;
		static GameObject mouseTarget;

		public static string loadedLevel { get; private set; }
		public static int errors;
		public static bool quit;

		internal static void Register(GameObject go)
		{
			go.order = ++counter;
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(o => !o.destroyed && !o.isPrefab);
		}

		// The scene's live objects, oldest first (the host's view of the hierarchy).
		public static List<GameObject> SceneObjects() { return Live().ToList(); }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// Makes go and its children an asset: kept out of the scene, never awake.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in Hierarchy(go.transform)) { t.gameObject.isPrefab = true; objects.Remove(t.gameObject); }
			return go;
		}

		// A fresh start of the program: no objects, time at 0, every static field back to its first value.
		public static void Restart()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); doomed.Clear(); touching.Clear(); scenes.Clear();
			foreach (Type type in typeof(Engine).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition || type == typeof(Engine) || type.Name.Contains("<")) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (type.TypeInitializer == null) continue;
				// Runs the static initializer again, as a new process would.
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)init.CreateDelegate(typeof(Action)))();
			}
			pendingLevel = null; mouseTarget = null; loadedLevel = null; errors = 0; quit = false;
		}

		public static void LoadLevel(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Console.WriteLine("Scene " + name + ": no scene yet");
				return;
			}
			foreach (GameObject go in Live().Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(go);
			Console.WriteLine("Scene " + name + " loaded");
			loadedLevel = name;
			Build(build);
			foreach (GameObject go in Live().Where(o => o.transform.parent == null).ToList()) Activate(go);
		}

		// Runs the host's building code: what it creates wakes only when the scene is complete.
		public static void Build(Action build)
		{
			building++;
			try { build(); } finally { building--; }
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames && !quit; i++) Step();
		}

		/// <summary>
		/// Each frame sends Start, Update and OnGUI, but never FixedUpdate or LateUpdate, which
		/// Unity also calls each frame; OnGUI also goes out once here, where Unity may call it
		/// several times a frame.
		/// </summary>
		public static void Step()
		{
			Time.Advance();
			for (bool again = true; again;)
			{
				again = false;
				foreach (Behaviour b in Behaviours().Where(b => b.live && !b.started).ToList())
				{
					b.started = true;
					again = true;
					object r = Call(b, "Start", null, false);
					if (r is IEnumerator && b is MonoBehaviour) ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
				}
			}
			Physics2D.Simulate();
			Triggers();
			Mouse();
			foreach (Behaviour b in Behaviours().Where(b => b.live).ToList()) if (b.live) Call(b, "Update", null, false);
			foreach (MonoBehaviour m in Behaviours().OfType<MonoBehaviour>().ToList())
			{
				if (m.destroyed || !m.go.activeInHierarchy) continue;
				foreach (Coroutine c in m.coroutines.ToList()) if (!c.done && Ready(c)) StepCoroutine(m, c);
				m.coroutines.RemoveAll(c => c.done);
				foreach (Timer t in m.invokes.ToList())
					if (Time.time >= t.at) { t.at += t.repeat; Call(m, t.method, null, false); }
			}
			foreach (Behaviour b in Behaviours().Where(b => b.live).ToList()) if (b.live) Call(b, "OnGUI", null, false);
			EndOfFrame();
			Input.EndFrame();
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			foreach (GameObject go in Live().ToList())
				foreach (Component c in go.components.ToList())
					if (c is Behaviour && !c.destroyed) yield return (Behaviour)c;
		}

		/// <summary>
		/// Only WaitForSeconds holds a coroutine back. Any other yielded value, a nested Coroutine
		/// included, lets it go on next frame, unlike Unity, which waits for the nested coroutine
		/// to finish.
		/// </summary>
		static bool Ready(Coroutine c)
		{
			WaitForSeconds w = c.waiting as WaitForSeconds;
			return w == null || Time.time >= w.until;
		}

		internal static void StepCoroutine(MonoBehaviour m, Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				c.waiting = c.routine.Current;
				WaitForSeconds w = c.waiting as WaitForSeconds;
				if (w != null) w.until = Time.time + w.seconds;
			}
			catch (Exception e) { c.done = true; Report(e); }
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				if (d.Key.destroyed) continue;
				Component c = d.Key as Component;
				if (c != null)
				{
					if (c is Behaviour && ((Behaviour)c).live) SetLive((Behaviour)c, false);
					if (c is Behaviour && ((Behaviour)c).awoken) Call(c, "OnDestroy", null, false);
					c.destroyed = true;
					c.go.components.Remove(c);
				}
				else DestroyNow((GameObject)d.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
				Application.pending = false;
			}
		}

		internal static void ScheduleDestroy(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void DestroyNow(GameObject go)
		{
			if (go.activeInHierarchy) Deactivate(go);
			List<Transform> all = Hierarchy(go.transform).ToList();
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToList())
					if (c is Behaviour && ((Behaviour)c).awoken) Call(c, "OnDestroy", null, false);
			if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			foreach (Transform t in all)
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		internal static IEnumerable<Transform> Hierarchy(Transform t)
		{
			yield return t;
			foreach (Transform child in t.children.ToList())
				foreach (Transform d in Hierarchy(child)) yield return d;
		}

		// Awake and OnEnable for what has just become active in the scene (Unity does it on activation).
		internal static void Activate(GameObject root)
		{
			if (building > 0 || root.isPrefab || root.destroyed) return;
			foreach (Transform t in Hierarchy(root.transform))
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToList())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.destroyed || !t.gameObject.activeInHierarchy) continue;
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
					if (b._enabled && !b.live && t.gameObject.activeInHierarchy) SetLive(b, true);
				}
			}
		}

		internal static void Deactivate(GameObject root)
		{
			if (building > 0 || root.isPrefab) return;
			foreach (Transform t in Hierarchy(root.transform))
				foreach (Component c in t.gameObject.components.ToList())
				{
					Behaviour b = c as Behaviour;
					if (b == null || !b.live) continue;
					SetLive(b, false);
					MonoBehaviour m = b as MonoBehaviour;
					if (m != null) { m.coroutines.Clear(); }
				}
		}

		internal static void SetLive(Behaviour b, bool value)
		{
			b.live = value;
			Call(b, value ? "OnEnable" : "OnDisable", null, false);
		}

		// Instantiate: clones the whole hierarchy, copies every field and points references inside it at the clone.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = null;
			Build(() =>
			{
				clone = CloneTree(source.transform, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			});
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.local = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			Activate(clone);
			return asComponent != null ? map[asComponent] : clone;
		}

		static GameObject CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject from = t.gameObject;
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.active = from.active;
			map[from] = to;
			map[t] = to.transform;
			to.transform._parent = parent;
			if (parent != null) parent.children.Add(to.transform);
			foreach (Component c in from.components)
				if (!(c is Transform) && !c.destroyed) map[c] = to.AddComponent(c.GetType());
			foreach (Transform child in t.children) CloneTree(child, to.transform, map);
			return to;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to)._enabled = ((Behaviour)from)._enabled;
			// Every instance field is copied, private and unserialized ones too, except delegates
			// and readonly ones. Unity's Instantiate copies only serialized fields, so in Unity
			// the others keep their initial values in the clone.
			for (Type type = from.GetType(); type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		// SendMessage: every component of the object with a method of that name, private ones included.
		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && Find(c.GetType(), name, hasValue) != null) { found = true; Call(c, name, value, hasValue); }
			if (!found && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		static MethodInfo Find(Type type, string name, bool hasValue)
		{
			string key = type.FullName + ":" + name + ":" + hasValue;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (hasValue ? 1 : 0) ? 0 : 1).ToArray();
				if (all.Length > 0) m = all[0];
			}
			methods[key] = m;
			return m;
		}

		internal static object Call(Component target, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(target.GetType(), name, hasValue);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type p = ps[0].ParameterType;
				args[0] = value != null && !p.IsInstanceOfType(value) && value is IConvertible && p.IsPrimitive ? Convert.ChangeType(value, p) : value;
				if (args[0] == null && p.IsValueType) args[0] = Activator.CreateInstance(p);
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e)
		{
			errors++;
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Each frame, two enabled 2D colliders on active objects that start to overlap each get OnTriggerEnter2D.
		static void Triggers()
		{
			// Any two overlapping enabled 2D colliders count here, with or without a Rigidbody2D,
			// unlike Unity, which needs a Rigidbody2D on one of them. No OnTriggerStay2D or
			// OnTriggerExit2D is sent here.
			List<Collider2D> all = Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
				.Where(c => c.enabled && !c.destroyed).ToList();
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					if (!all[i].Overlaps(all[j])) continue;
					long a = all[i].go.order * 1000003L + all[j].go.order;
					now.Add(a);
					if (!touching.Contains(a)) entered.Add(new KeyValuePair<Collider2D, Collider2D>(all[i], all[j]));
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
			{
				TriggerEnter(pair.Key, pair.Value);
				TriggerEnter(pair.Value, pair.Key);
			}
		}

		static void TriggerEnter(Collider2D self, Collider2D other)
		{
			if (self.destroyed || self.go.destroyed) return;
			Send(self.go, "OnTriggerEnter2D", other, true, SendMessageOptions.DontRequireReceiver);
			for (Transform t = self.transform._parent; t != null; t = t._parent)
				if (t.gameObject.GetComponent<Rigidbody2D>() != null && self.go.GetComponent<Rigidbody2D>() == null)
				{
					Send(t.gameObject, "OnTriggerEnter2D", other, true, SendMessageOptions.DontRequireReceiver);
					break;
				}
		}

		// OnMouseDown, OnMouseDrag and OnMouseUp go to the newest object whose 3D collider is under the pointer.
		static void Mouse()
		{
			if (Input.GetMouseButtonDown(0))
			{
				mouseTarget = Physics.Under(Input.mousePosition);
				if (mouseTarget != null) Send(mouseTarget, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver);
			}
			if (mouseTarget == null) return;
			if (Input.GetMouseButton(0)) Send(mouseTarget, "OnMouseDrag", null, false, SendMessageOptions.DontRequireReceiver);
			if (Input.GetMouseButtonUp(0))
			{
				Send(mouseTarget, "OnMouseUp", null, false, SendMessageOptions.DontRequireReceiver);
				mouseTarget = null;
			}
		}
	}
}
