// Part of the Unity engine stand-in (UnityEngine): the live objects and the frame loop (lifecycle calls, coroutines, Invoke, messages, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> awakeQueue = new List<Component>();
		static readonly Queue<string[]> messages = new Queue<string[]>();
		static int deferDepth;
		internal static bool inFrame, loading;
		internal static string pendingScene;

		// ---- objects ----
		internal static void Register(GameObject go) { go.inWorld = true; objects.Add(go); }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in FindAll(name)) return g;
			if (parts.Any(p => Index(p, out _) >= 0)) return null;
			if (EngineHost.Absent.TryGetValue(Application.loadedLevelName, out HashSet<string> absent) && absent.Contains(parts[0]) && !Live().Any(g => g.name == parts[0])) return null;
			// When nothing live matches, an object named after the first segment is created and
			// returned. Unity's GameObject.Find returns null instead. Here only the bracket-index
			// case and the per-scene absent names above give null.
			GameObject root = Live().Where(g => g.name == parts[0] && (g.transform.parent == null || !name.StartsWith("/")))
				.OrderBy(g => g.transform.parent == null ? 0 : 1).FirstOrDefault() ?? new GameObject(parts[0], true, true);
			return parts.Length == 1 ? root : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		/// <summary>The live objects at that path, in the order Find tries them. A segment "NAME[N]" is the N-th (from 0)
		/// of the objects named NAME under the same parent, in hierarchy order.</summary>
		internal static IEnumerable<GameObject> FindAll(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Live())
			{
				if (!Is(g, parts[parts.Length - 1])) continue;
				Transform t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && t.parent != null && Is(t.parent.gameObject, parts[i]); i--) t = t.parent;
				if (i < 0 && (!name.StartsWith("/") || t.parent == null)) yield return g;
			}
		}
		static bool Is(GameObject g, string part)
		{
			int n = Index(part, out string bare);
			if (n < 0) return g.name == part;
			if (g.name != bare) return false;
			IEnumerable<GameObject> same = g.transform.parent == null ? objects.Where(o => o.transform.parent == null)
				: g.transform.parent.children.Select(c => c.gameObject);
			return same.Where(o => !o.destroyed && o.name == bare).ElementAtOrDefault(n) == g;
		}
		// N of a segment "NAME[N]" (NAME in bare), else -1.
		static int Index(string part, out string bare)
		{
			bare = part;
			int b = part.LastIndexOf('[');
			if (b <= 0 || !part.EndsWith("]") || !int.TryParse(part.Substring(b + 1, part.Length - b - 2), out int n) || n < 0) return -1;
			bare = part.Substring(0, b);
			return n;
		}

		internal static Object FindObjectOfType(Type type)
		{
			Object found = components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
			// With no active match, a new object named after the type is created with the
			// component added, unless the type is listed as prefab-only. Unity's FindObjectOfType
			// returns null instead.
			if (found != null || EngineHost.PrefabOnly.Contains(type)) return found;
			return new GameObject(type.Name, true, true).AddComponent(type);
		}

		// ---- components ----
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		internal static Type ComponentType(string name)
		{
			if (name == null) return null;
			if (typesByName.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string an = a.GetName().Name;
				if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "netstandard" || an == "mscorlib") continue;
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				t = types.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) return typesByName[name] = t;
			}
			return null;
		}

		/// <summary>A new instance through the parameterless constructor, else the shortest one with default arguments.</summary>
		internal static object Create(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length).First();
			return ctor.Invoke(ctor.GetParameters().Select(p => Default(p.ParameterType)).ToArray());
		}

		internal static bool CanAdd(Type type) { return Concrete(type) != null; }
		static Type Concrete(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform)) return null;
			if (!type.IsAbstract) return type;
			// An abstract type is replaced by the first concrete subclass found in its own
			// assembly. Unity refuses to add a component of an abstract type.
			return type.Assembly.GetTypes().FirstOrDefault(t => type.IsAssignableFrom(t) && !t.IsAbstract);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Type concrete = Concrete(type);
			if (concrete == null || go.destroyed) { Debug.LogError("AddComponent: cannot add " + (type == null ? "null" : type.Name) + " to " + go.name); return null; }
			Component c = (Component)Create(concrete);
			c.go = go;
			go.components.Add(c);
			if (go.inWorld) { components.Add(c); Wake(c); }
			return c;
		}

		// Awake (and OnEnable) of a component, now or when the batch being built (scene, Instantiate copy) is whole.
		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (deferDepth > 0) { awakeQueue.Add(c); return; }
			c.awoken = true;
			Call(c, "Awake");
			if (!c.destroyed && c.gameObject.activeInHierarchy && IsEnabled(c)) Call(c, "OnEnable");
		}
		internal static void BeginBatch() { deferDepth++; }
		internal static void EndBatch()
		{
			if (--deferDepth > 0) return;
			while (awakeQueue.Count > 0)
			{
				Component c = awakeQueue[0];
				awakeQueue.RemoveAt(0);
				Wake(c);
			}
		}

		static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

		// ---- activation ----
		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			var before = ActiveStates(go);
			if (recursive) foreach (var p in before) p.Key.activeSelfRaw = value;
			else go.activeSelfRaw = value;
			ActiveChanged(before);
		}
		/// <summary>The object and its descendants with their activeInHierarchy, taken before a change.</summary>
		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject go)
		{
			return go.Tree(true).Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
		}
		/// <summary>Awake/OnEnable for those whose activeInHierarchy changed since ActiveStates; coroutines stop on deactivation.</summary>
		internal static void ActiveChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var p in before) Switched(p.Key, p.Value);
		}
		static void Switched(GameObject g, bool wasActive)
		{
			if (!g.inWorld || g.destroyed || g.activeInHierarchy == wasActive) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c.destroyed) continue;
				// Deactivation here only stops coroutines and sends no OnDisable. Unity calls
				// OnDisable on enabled components whose object stops being active in the
				// hierarchy.
				if (!wasActive) { if (!c.awoken) Wake(c); else if (IsEnabled(c)) Call(c, "OnEnable"); }
				else if (c.awoken && c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
		}

		// ---- reflection calls ----
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue(type, out var byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			if (byName.TryGetValue(name, out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(AnyInstance))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return byName[name] = list.ToArray();
		}

		/// <summary>A lifecycle message (no argument); a coroutine method starts as a coroutine.</summary>
		internal static void Call(Component c, string method)
		{
			if (Methods(c.GetType(), method).Length == 0) return;
			object r = Invoke(c, method, null, false, out _);
			if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
		}

		/// <summary>Calls a method by name with its one argument or none; exceptions are logged as Unity does.</summary>
		internal static object Invoke(Component c, string method, object arg, bool hasArg, out bool found)
		{
			MethodInfo[] ms = Methods(c.GetType(), method);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo m = null;
			if (hasArg) m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, arg));
			if (m == null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, null));
			if (m == null) { Debug.LogError("Failed to call function " + method + " of class " + c.GetType().Name + ": the argument does not fit"); return null; }
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? Default(m.GetParameters()[0].ParameterType) };
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e, c, method); return null; }
		}
		static bool Fits(Type t, object arg) { return arg == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(arg); }
		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static void LogException(Exception e, Component c, string method)
		{
			string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + c.GetType().Name + "." + method + " of '" + c.name + "')" + at);
		}

		/// <summary>SendMessage/BroadcastMessage: every component of the objects that has the method.</summary>
		internal static void Send(IEnumerable<GameObject> targets, string method, object arg, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			GameObject first = null;
			foreach (GameObject g in targets.ToList())
			{
				if (first == null) first = g;
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed) continue;
					object r = Invoke(c, method, arg, hasArg, out bool found);
					any |= found;
					if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + (first == null ? "" : first.name) + ")");
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>();
			if (source == null)
			{
				Object copy = (Object)Create(original.GetType());
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			BeginBatch();
			try
			{
				GameObject root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				foreach (GameObject g in root.Tree(true)) foreach (Component c in g.components) Wake(c);
				return (Object)map[original];
			}
			finally { EndBatch(); }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, true, src.isPlaceholder) { tag = src.tag, layer = src.layer };
			go.activeSelfRaw = src.activeSelfRaw;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Create(c.GetType());
				copy.go = go;
				go.components.Add(copy);
				components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what Unity serializes: public and [SerializeField] fields of scripts, the state of engine and plug-in
		// stand-ins; references into the copied tree point at the copies.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AnyInstance))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !Serialized(f.FieldType)) continue;
					bool standIn = t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins";
					if (f.IsPublic || standIn || f.IsDefined(typeof(SerializeField), true))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
		}
		static bool Serialized(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (depth > 7) return null;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (v is IList list)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) copy.Add(CopyValue(x, map, depth + 1));
				return copy;
			}
			object obj = Create(v.GetType());
			CopyFields(v, obj, map, depth + 1);
			return obj;
		}

		// ---- Destroy ----
		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed (" + obj.name + ")"); return; }
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = go.Tree(true).ToList();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
					{
						// OnDestroy comes with no OnDisable before it. Unity first calls OnDisable
						// on enabled components of an active object that is destroyed.
						if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
						Kill(c);
					}
				go.transform.Unparent();
				foreach (GameObject g in tree) { g.destroyed = true; objects.Remove(g); }
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed (" + obj.name + ")");
			else if (obj is Component c)
			{
				if (c.awoken) Call(c, "OnDestroy");
				Kill(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Kill(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.invokes.Clear(); }
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		// ---- scenes ----
		internal static void LoadScene(string name)
		{
			// Outside a frame and outside another load, the scene is built at once, before this
			// call returns. Unity's non-async LoadScene completes in the next frame. Inside a
			// frame the load waits until Step ends, and a later request in the same frame replaces
			// an earlier one.
			if (inFrame || loading) pendingScene = name;
			else DoLoad(name);
		}

		static void DoLoad(string name)
		{
			loading = true;
			try
			{
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && !g.kept && g.transform.parent == null) DestroyNow(g);
				doomed.RemoveAll(d => d.Key.destroyed);
				Resources.Unload();
				Animation.Unload();
				Application.loadedLevelName = name;
				BeginBatch();
				try
				{
					// A name missing from the scene table still destroys the old scene, sets the
					// level name and raises the loaded event for an empty scene. Unity logs an
					// error and keeps the current scene.
					if (EngineHost.Scenes.TryGetValue(name, out Action build)) build?.Invoke();
					else Debug.LogError("Scene '" + name + "' is not in the scene table: an empty scene is loaded");
				}
				catch (Exception e) { Debug.LogError("Building scene '" + name + "' failed: " + e); }
				finally { EndBatch(); }
			}
			finally { loading = false; }
			EngineHost.RaiseSceneLoaded(name);
		}

		// ---- the frame ----
		internal enum Phase { Update, EndOfFrame }

		internal static void Step(float frameTime)
		{
			if (inFrame) return;
			inFrame = true;
			try
			{
				Time.BeginFrame(frameTime);
				Input.BeginFrame();
				DeliverMessages();
				Starts();
				for (int i = 0; i < 10 && Time.NextFixedStep(); i++)
				{
					Each("FixedUpdate");
					Physics.Triggers(components.ToArray());
				}
				Time.EndFixed();
				Starts();
				Each("Update");
				Resume(Phase.Update);
				RunInvokes();
				Each("LateUpdate");
				Each("OnGUI");
				Resume(Phase.EndOfFrame);
				var due = doomed.Where(d => d.Value <= Time.time).ToList();
				doomed.RemoveAll(due.Contains);
				foreach (var d in due) DestroyNow(d.Key);
				if (Application.quitting && !Application.quitDone)
				{
					Application.quitDone = true;
					foreach (Component c in components.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnApplicationQuit");
				}
			}
			finally { inFrame = false; }
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				DoLoad(scene);
			}
		}

		static bool Runs(Component c) { return c.started && !c.destroyed && c.gameObject.activeInHierarchy && IsEnabled(c); }
		static void Each(string method)
		{
			foreach (Component c in components.ToArray()) if (Runs(c)) Call(c, method);
		}
		static void Starts()
		{
			for (int round = 0; round < 10; round++)
			{
				var ready = components.Where(c => !c.started && c.awoken && !c.destroyed && c.gameObject.activeInHierarchy && IsEnabled(c)).ToList();
				if (ready.Count == 0) return;
				foreach (Component c in ready)
					if (!c.started && !c.destroyed && c.gameObject.activeInHierarchy && IsEnabled(c)) { c.started = true; Call(c, "Start"); }
			}
		}
		static void RunInvokes()
		{
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.invokes.Count == 0 || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (var due in mb.invokes.Where(i => i.Value <= Time.time).ToList())
				{
					mb.invokes.Remove(due);
					Invoke(mb, due.Key, null, false, out bool found);
					if (!found) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + due.Key + " couldn't be called.");
				}
			}
		}
		static void Resume(Phase phase)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.coroutines.Count > 0 && !mb.destroyed && mb.gameObject.activeInHierarchy)
					foreach (Coroutine co in mb.coroutines.ToArray()) if (co.Ready(phase)) co.Advance();
		}

		// ---- UnitySendMessage ----
		internal static void QueueMessage(string objectName, string method, string message)
		{
			lock (messages) messages.Enqueue(new[] { objectName, method, message });
		}
		static void DeliverMessages()
		{
			List<string[]> now;
			lock (messages) { now = messages.ToList(); messages.Clear(); }
			foreach (string[] m in now) Find(m[0]).SendMessage(m[1], m[2]);
		}

		internal static void Reset()
		{
			lock (messages) messages.Clear();
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear();
			components.Clear();
			doomed.Clear();
			awakeQueue.Clear();
			Physics.Reset();
			Resources.Unload();
			Animation.Unload();
			deferDepth = 0;
			pendingScene = null;
			inFrame = loading = false;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
		}
	}
}
