// Stand-in of Unity's GameObject (UnityEngine): named, tagged object holding components; activation, lookups, messages, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool inWorld, kept;
		[NonSerialized] bool self = true;
		[NonSerialized] Transform tr;

		/// <summary>True for a blank stand-in of a scene or prefab object (made by Find, Resources, AssetBundle,
		/// or copied from one): GetComponent adds the component it asks for when missing.</summary>
		public bool isPlaceholder { get; internal set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true, false) { }
		public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }
		internal GameObject(string name, bool world, bool placeholder)
		{
			this.name = name;
			isPlaceholder = placeholder;
			tr = new Transform();
			tr.go = this;
			tr.awoken = true;
			components.Add(tr);
			if (world) World.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		// ---- activation ----
		public bool activeInHierarchy { get { return self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { World.SetActive(this, value, false); }
		public void SetActiveRecursively(bool state) { World.SetActive(this, state, true); }
		internal bool activeSelfRaw { get { return self; } set { self = value; } }

		// ---- components ----
		public Component AddComponent(Type componentType) { return World.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = World.ComponentType(className);
			if (t == null) { Debug.LogError("AddComponent: no script class named '" + className + "'"); return null; }
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// When the type is missing, Unity returns null; this stub returns null too unless the
			// object is a placeholder and World.CanAdd accepts the type.
			return isPlaceholder && World.CanAdd(type) ? AddComponent(type) : null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return GetComponent(World.ComponentType(type)); }
		public T[] GetComponents<T>() where T : Component { return Collect(typeof(T), new[] { this }).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, Tree(includeInactive)); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		Component[] Collect(Type type, IEnumerable<GameObject> objects)
		{
			var list = new List<Component>();
			foreach (GameObject g in objects) foreach (Component c in g.components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			// When nothing matches, Unity gives an empty array; on a placeholder this stub instead
			// adds one component of the type (when World.CanAdd allows) and returns it alone.
			if (list.Count == 0 && isPlaceholder && World.CanAdd(type)) list.Add(AddComponent(type));
			return list.ToArray();
		}

		/// <summary>This object and its descendants, depth first (inactive ones only when asked).</summary>
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in tr.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// ---- messages ----
		public void SendMessage(string methodName) { World.Send(new[] { this }, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { World.Send(new[] { this }, methodName, null, false, options); }
		public void SendMessage(string methodName, object value) { World.Send(new[] { this }, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { World.Send(new[] { this }, methodName, value, true, options); }

		// ---- finding ----
		public static GameObject Find(string name) { return World.Find(name); }
		/// <summary>
		/// A tag that was never defined gives an empty array here, unlike Unity, which throws; the
		/// tag is compared as a plain string with whatever each object's tag was set to.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return World.Live().Where(g => g.tag == tag).ToArray(); }
	}
}
