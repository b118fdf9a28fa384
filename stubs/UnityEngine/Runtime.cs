/*
 * Stand-in for the Unity engine's player loop: it keeps the live objects, sends the messages as
 * Unity sends them (Awake, OnEnable, Start before the first Update, FixedUpdate, Update,
 * OnDisable, OnTriggerEnter2D, OnLevelWasLoaded, OnApplicationPause), runs coroutines and loads
 * scenes at the end of a frame through the scene list that the host hands it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		static int? pendingLoad;

		/// <summary>The host's build settings: the scene names, by index.</summary>
		public static string[] SceneNames = new string[0];
		/// <summary>The host's scene builder: creates and wires the objects of the scene with that index.</summary>
		public static Action<int> BuildScene = i => { };
		public static int LoadedLevel { get; private set; }
		public static int Frame { get; private set; }
		/// <summary>While true, new game objects are assets (prefabs): they get no messages and no Find finds them.</summary>
		public static bool MakingAsset;

		// Input for the current frame, set by the host.
		public static Collider2D Pointer;
		public static bool FireDown, FireUp, FireHeld;
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		internal static IEnumerable<GameObject> Live() { return objects.Where(o => !o.destroyed).ToList(); }
		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		/// <summary>Forgets every object and pending load; the next scene starts from nothing.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			pendingAwake.Clear();
			pendingLoad = null;
			Frame = 0;
			Time.timeScale = 1;
			Time.time = Time.unscaledTime = 0;
			Pointer = null;
			FireDown = FireUp = FireHeld = false;
			KeysDown.Clear();
			PlayerPrefs.Reload();
		}

		/// <summary>Builds a scene as a scene load does: the builder runs first, then Awake and OnEnable.</summary>
		public static void Build(Action builder)
		{
			building = true;
			try { builder(); }
			finally { building = false; }
			List<MonoBehaviour> queued = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (MonoBehaviour m in queued) if (!m.destroyed && m.gameObject.activeInHierarchy) Wake(m);
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= SceneNames.Length) throw new ArgumentException("Scene " + index + " is not in the build settings");
			pendingLoad = index;
		}

		internal static int IndexOf(string scene)
		{
			int i = Array.IndexOf(SceneNames, scene);
			if (i < 0) throw new ArgumentException("Scene '" + scene + "' is not in the build settings");
			return i;
		}

		/// <summary>Loads the scene now; the first scene of a run gets no OnLevelWasLoaded, as in Unity.</summary>
		public static void LoadNow(int index, bool firstScene = false)
		{
			pendingLoad = null;
			Console.WriteLine("[scene] load " + index + " " + SceneNames[index] + " at " + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " s");
			foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.persistent)) DestroyObject(go);
			LoadedLevel = index;
			Build(() => BuildScene(index));
			if (firstScene) return;
			foreach (GameObject go in Live().Where(g => g.activeInHierarchy))
				foreach (Component c in go.components.ToList()) Send(c, "OnLevelWasLoaded", index);
		}

		/// <summary>One frame: Start for new behaviours, a physics step, Update, coroutines, then a pending scene load.</summary>
		public static void Step()
		{
			// As in Unity, Time.time is the time at the start of the frame: 0 in the first.
			if (Frame++ > 0)
			{
				Time.time += Time.deltaTime;
				Time.unscaledTime += 1 / 60f;
			}
			Time.deltaTime = Time.timeScale / 60f;
			foreach (MonoBehaviour m in Behaviours()) if (!m.started) { m.started = true; Send(m, "Start"); }
			foreach (GameObject go in Live())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && body.simulated && go.activeInHierarchy) go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			foreach (MonoBehaviour m in Behaviours()) Send(m, "FixedUpdate");
			foreach (MonoBehaviour m in Behaviours()) if (m.started) Send(m, "Update");
			foreach (MonoBehaviour m in Behaviours().ToList())
				foreach (Coroutine c in m.coroutines.ToList())
					if (!c.done && c.ready()) Advance(c);
			foreach (MonoBehaviour m in Behaviours()) m.coroutines.RemoveAll(c => c.done);
			if (pendingLoad.HasValue) LoadNow(pendingLoad.Value);
		}

		/// <summary>Sends a message to every active behaviour, as Unity does for OnApplicationPause.</summary>
		public static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour m in Behaviours()) Send(m, method, value);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour m && m.enabled && !m.destroyed) list.Add(m);
			return list;
		}

		internal static GameObject Root(GameObject go)
		{
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			return go;
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour m) || c.gameObject.asset) return;
			if (building) pendingAwake.Add(m);
			else if (c.gameObject.activeInHierarchy) Wake(m);
		}

		static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
			if (m.enabled && !m.destroyed) Send(m, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour m && m.enabled)
				{
					if (nowActive) Wake(m);
					else { StopAll(m); Send(m, "OnDisable"); }
				}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b, bool nowEnabled)
		{
			if (!(b is MonoBehaviour m)) return;
			if (nowEnabled) Wake(m);
			else Send(m, "OnDisable");
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) DestroyObject(child.gameObject);
			if (go.activeInHierarchy)
				foreach (MonoBehaviour c in go.components.OfType<MonoBehaviour>().ToList())
					if (c.enabled) Send(c, "OnDisable");
			foreach (Component c in go.components) { c.destroyed = true; if (c is MonoBehaviour m) StopAll(m); }
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m) StopAll(m);
			c.gameObject.components.Remove(c);
		}

		static void StopAll(MonoBehaviour m) { foreach (Coroutine c in m.coroutines) c.done = true; }

		/// <summary>Calls the named method, public or not, if the component's class has one that takes these values.</summary>
		public static object Send(Component c, string method, params object[] args)
		{
			if (c.destroyed || !(c is MonoBehaviour)) return null;
			var key = (c.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo info))
			{
				info = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == args.Length);
				methods[key] = info;
			}
			if (info == null) return null;
			try
			{
				object result = info.Invoke(c, args.Select((a, i) => Convert(a, info.GetParameters()[i].ParameterType)).ToArray());
				if (result is IEnumerator routine && method == "Start") StartCoroutine((MonoBehaviour)c, routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("[error] " + c.GetType().Name + "." + method + ": " + e.InnerException);
				return null;
			}
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			MethodInfo op = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			return op != null ? op.Invoke(null, new[] { value }) : System.Convert.ChangeType(value, type);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner, ready = () => true };
			owner.coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			if (co.owner.destroyed || !co.routine.MoveNext()) { co.done = true; return; }
			object current = co.routine.Current;
			int frame = Frame;
			if (current is WaitForSeconds wait)
			{
				float until = Time.time + wait.seconds;
				co.ready = () => Time.time >= until - 1e-5f;
			}
			else if (current is Coroutine inner) co.ready = () => inner.done;
			else if (current is IEnumerator nested)
			{
				Coroutine child = StartCoroutine(co.owner, nested);
				co.ready = () => child.done;
			}
			else co.ready = () => Frame > frame;
		}

		/// <summary>Instantiate: copies an object with its children and components, pointing the copies' references inside it at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var added = new List<Component>();
			GameObject copy = CopyTree(source, null, map, added);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			foreach (Component comp in map.Values.OfType<Component>())
				foreach (FieldInfo f in Fields(comp.GetType()))
					if (f.GetValue(comp) is Object target && map.TryGetValue(target, out Object mapped)) f.SetValue(comp, mapped);
			foreach (Component comp in added) Added(comp);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> added)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.parent = parent;
			foreach (Component comp in source.components.Skip(1))
			{
				Component clone;
				if (comp is MonoBehaviour)
				{
					clone = (Component)Activator.CreateInstance(comp.GetType());
					foreach (FieldInfo f in Fields(comp.GetType()).Where(f => f.IsPublic && !f.FieldType.IsGenericType)) f.SetValue(clone, f.GetValue(comp));
					((MonoBehaviour)clone).enabled = ((MonoBehaviour)comp).enabled;
					added.Add(clone);
				}
				else clone = (Component)comp.ShallowCopy();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[comp] = clone;
			}
			foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map, added);
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType) || f.IsPublic) yield return f;
		}
	}
}
