// Stand-in for the Unity engine (UnityEngine): GameObject. There are no scene files: a lookup for
// ONE object or component answers the existing one or else makes a blank one in place, as the
// level's scene would have held it; a lookup for MANY answers only what exists.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep; // DontDestroyOnLoad
		bool self = true;
		Transform tr;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			tr = (Transform)Engine.Create(this, typeof(Transform));
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !dead && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Engine.Activate(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		/// <summary>
		/// When no live component of the type is found, this stub adds one and returns it, unlike
		/// Unity, which returns null.
		/// </summary>
		public Component GetComponent(Type type) { return Existing(type) ?? AddComponent(type); }
		internal Component Existing(Type type)
		{
			foreach (Component c in components) if (!c.dead && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => !c.dead && c is T).ConvertAll(c => (T)c).ToArray(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : GetComponent<T>();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.Tree(this, includeInactive)) foreach (Component c in g.components) if (!c.dead && c is T) found.Add((T)c);
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, false); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, true); }

		// Unity 4's shortcut properties.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		/// <summary>The active object of that name or path (an inactive one if none), else a new blank one.</summary>
		public static GameObject Find(string name)
		{
			// Unity's Find answers only active objects, and null when none matches; this stub also
			// takes an inactive one and otherwise builds the missing path.
			GameObject go = Engine.Find(name, false) ?? Engine.Find(name, true);
			if (go != null) return go;
			string[] parts = name.Trim('/').Split('/');
			go = Engine.Find(parts[0], true) ?? new GameObject(parts[0]);
			return parts.Length == 1 ? go : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			if (all.Length > 0) return all[0];
			GameObject go = Engine.objects.Find(g => !g.dead && g.tag == tag);
			// Where Unity returns null for no active tagged object, this stub takes an inactive
			// one or makes a new one named after the tag.
			if (go == null) { go = new GameObject(tag); go.tag = tag; }
			return go;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(g => !g.dead && g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
