// Stand-in for the Unity engine (UnityEngine): the player loop behind GameObject, Component and
// MonoBehaviour. Messages by reflection (non-public too), scene-like filling of serialized fields,
// the lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Instantiate's cloning, Destroy at the end of the frame and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static GameObject creating;
		internal static bool inFrame, loading, quitRequested, quitCancelled;
		internal static int levelToLoad = -1;
		static List<Component> pending;

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ---- errors and messages ----

		internal static void Error(string message)
		{
			Host.Errors.Add(message);
			Host.Log(message);
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Host.Errors.Add(e.GetType().Name + ": " + e.Message);
			Host.Log(e.ToString());
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

		static MethodInfo Method(Type type, string name, bool oneArg)
		{
			var key = (type, name, oneArg);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Members))
				{
					if (m.Name == name && m.GetParameters().Length == (oneArg ? 1 : 0) && !m.IsGenericMethodDefinition) { found = m; break; }
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; false if it has none.</summary>
		internal static bool Call(Component target, string name, object arg, bool hasArg, out object result)
		{
			result = null;
			MethodInfo m = hasArg ? Method(target.GetType(), name, true) : null;
			if (m != null)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (arg == null ? p.IsValueType && Nullable.GetUnderlyingType(p) == null : !p.IsInstanceOfType(arg)) m = null;
			}
			if (m == null) m = Method(target.GetType(), name, false);
			if (m == null) return false;
			try { result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (Exception e) { Report(e); }
			return true;
		}
		internal static bool Call(Component target, string name) { object r; return Call(target, name, null, false, out r); }

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			foreach (GameObject g in broadcast ? Tree(go, false) : new List<GameObject> { go })
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					object r;
					if (c is MonoBehaviour && !c.dead && Call(c, name, arg, hasArg, out r)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Error("SendMessage " + name + " has no receiver!");
		}

		// ---- objects ----

		/// <summary>The object and its descendants in order (those under inactive objects only if asked).</summary>
		internal static List<GameObject> Tree(GameObject go, bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			Walk(go, includeInactive, list);
			return list;
		}
		static void Walk(GameObject go, bool includeInactive, List<GameObject> list)
		{
			if (go.dead || (!includeInactive && !go.activeInHierarchy)) return;
			list.Add(go);
			foreach (Transform t in go.transform.kids.ToArray()) Walk(t.gameObject, includeInactive, list);
		}

		/// <summary>A live object by name or "a/b" path (active ones only unless asked).</summary>
		internal static GameObject Find(string path, bool includeInactive)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects.ToArray())
			{
				if (g.dead || g.name != parts[0] || (!includeInactive && !g.activeInHierarchy)) continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.kids.Find(k => k.name == parts[i] && (includeInactive || k.gameObject.activeInHierarchy));
				if (t != null) return t.gameObject;
			}
			return null;
		}

		internal static Component Create(GameObject go, Type type)
		{
			GameObject before = creating;
			creating = go;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { creating = before; }
			c.Attach(go);
			go.components.Add(c);
			components.Add(c);
			if (pending != null) pending.Add(c);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			// An abstract kind is replaced by its first concrete kind: names beginning Mesh or Box
			// sort first, so Collider gives BoxCollider, and the type itself is kept if none
			// exists. Unity instead refuses to add an abstract component and logs an error.
			if (type.IsAbstract) type = Concrete(type);
			Component added = null;
			Batch(() =>
			{
				foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				{
					if (go.Existing(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
				}
				added = Create(go, type);
			});
			return added;
		}

		// An abstract kind (Renderer, Collider) gets its first concrete kind by name (MeshRenderer, BoxCollider).
		static Type Concrete(Type type)
		{
			List<Type> all = new List<Type>(type.Assembly.GetTypes()).FindAll(t => type.IsAssignableFrom(t) && !t.IsAbstract);
			all.Sort((a, b) => string.CompareOrdinal(Key(a), Key(b)));
			return all.Count > 0 ? all[0] : type;
		}

		static string Key(Type t) { return (t.Name.StartsWith("Mesh") || t.Name.StartsWith("Box") ? "0" : "1") + t.Name; }

		/// <summary>Runs make; the components it creates get their fields filled, then every Awake, then every OnEnable.</summary>
		internal static void Batch(Action make)
		{
			if (pending != null) { make(); return; }
			List<Component> list = pending = new List<Component>();
			try
			{
				make();
				for (int i = 0; i < list.Count; i++) if (!list[i].dead) Fill(list[i]);
			}
			finally { pending = null; }
			foreach (Component c in list)
			{
				if (c is MonoBehaviour && !c.dead && !c.awoken && c.gameObject.activeInHierarchy) Awaken((MonoBehaviour)c);
			}
			foreach (Component c in list)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.dead && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Enable(mb);
			}
		}

		static void Awaken(MonoBehaviour mb) { mb.awoken = true; Call(mb, "Awake"); }
		internal static void Enable(MonoBehaviour mb) { if (mb.live) return; mb.live = true; Call(mb, "OnEnable"); }
		internal static void Disable(MonoBehaviour mb) { if (!mb.live) return; mb.live = false; Call(mb, "OnDisable"); }

		/// <summary>An object became active (or inactive) in the hierarchy: its scripts and its children's hear of it.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			foreach (GameObject g in Tree(go, true))
			{
				if (g.activeInHierarchy != on) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.dead || g.activeInHierarchy != on || (pending != null && pending.Contains(mb))) continue;
					if (on)
					{
						if (!mb.awoken) Awaken(mb);
						if (mb.enabled && !mb.dead && g.activeInHierarchy) Enable(mb);
					}
					else
					{
						Disable(mb);
						StopCoroutines(mb);
					}
				}
			}
		}

		// ---- scene-like filling of serialized fields ----

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		static readonly List<Type> filling = new List<Type>();

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				&& !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1);
		}

		/// <summary>The serialized fields of a script or [Serializable] class (the engine's own kinds excluded).</summary>
		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Members)) if (Serialized(f)) list.Add(f);
			}
			return fieldCache[type] = list;
		}

		static bool PlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static void Fill(Component c)
		{
			if (c.filled) return;
			c.filled = true;
			Fill(c, c);
		}

		// Links to engine objects are made only where an inspector could have set them: a script's own
		// fields that are not [HideInInspector]. Stand-in kinds (NGUI...) get none: their null links mean
		// "this object". Strings, arrays, lists and [Serializable] classes are filled everywhere.
		static void Fill(object target, Component owner)
		{
			Type type = target.GetType();
			filling.Add(type);
			try
			{
				foreach (FieldInfo f in Fields(type))
				{
					if (f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (typeof(Object).IsAssignableFrom(ft))
					{
						// In Unity, an object reference that nobody assigned stays null. Here, a
						// null engine-object field declared on a script (outside the engine
						// assembly and not [HideInInspector]) is instead given whatever
						// SceneObject finds or makes.
						if (ReferenceEquals(target, owner) && !f.IsDefined(typeof(HideInInspector), true) && f.DeclaringType.Assembly != typeof(Object).Assembly) v = SceneObject(ft, f.Name, owner);
					}
					else if (PlainSerializable(ft) && !filling.Contains(ft))
					{
						v = Activator.CreateInstance(ft, true);
						Fill(v, owner);
					}
					if (v != null) f.SetValue(target, v);
				}
			}
			finally { filling.RemoveAt(filling.Count - 1); }
		}

		/// <summary>What a scene would link a field to: the level's object of that kind, else a blank one.</summary>
		static Object SceneObject(Type type, string fieldName, Component owner)
		{
			if (type == typeof(GameObject)) return owner.transform.Find(fieldName).gameObject;
			if (type == typeof(Transform)) return owner.transform.Find(fieldName);
			if (typeof(Component).IsAssignableFrom(type))
			{
				Transform child = owner.transform.kids.Find(k => k.name == fieldName);
				Component c = child != null ? child.gameObject.Existing(type) : null;
				if (c != null) return c;
				// A bare Behaviour/Component field (a Halo) is the object's own, not any script of the level.
				if (type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour)) c = components.Find(k => !k.dead && type.IsInstanceOfType(k));
				if (c != null) return c;
				if (type.IsAbstract && Concrete(type) == type) return null;
				return owner.transform.Find(fieldName).gameObject.AddComponent(type);
			}
			if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = fieldName;
			return asset;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = null;
			Batch(() =>
			{
				root = CloneTree(src, null, map);
				root.name = src.name + "(Clone)";
				foreach (Component c in src.GetComponentsInChildren<Component>(true)) CopyFields(c, (Component)map[c], map);
				root.transform.position = place ? position : src.transform.position;
				root.transform.rotation = place ? rotation : src.transform.rotation;
			});
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.tag = src.tag;
			go.layer = src.layer;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (!src.activeSelf) go.SetActive(false);
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform || c.dead) continue;
				Component copy = Create(go, c.GetType());
				copy.filled = true;
				map[c] = copy;
			}
			foreach (Transform t in src.transform.kids.ToArray()) CloneTree(t.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Transform) return;
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engineKind = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Members)) if (engineKind ? !f.IsStatic && !f.IsLiteral && !f.IsNotSerialized : Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		// Unity copies serialized data deeply, pointing references inside the cloned tree at the clones.
		// Stand-in kinds keep their state in any field: all are copied but [NonSerialized] ones.
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object done;
			if (map.TryGetValue(v, out done)) return done;
			if (v is Object) return v;
			Type type = v.GetType();
			if (type.IsArray)
			{
				Array a = (Array)((Array)v).Clone();
				map[v] = a;
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach (object o in (IList)v) list.Add(Remap(o, map));
				return list;
			}
			if (!type.IsSerializable || type.IsValueType || typeof(Delegate).IsAssignableFrom(type) || (type.Namespace != null && type.Namespace.StartsWith("System"))) return v;
			bool engineKind = type.Assembly == typeof(Object).Assembly;
			object copy = engineKind || !PlainSerializable(type) ? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type, true);
			map[v] = copy;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Members)) if (engineKind ? !f.IsStatic && !f.IsLiteral && !f.IsNotSerialized : Serialized(f)) f.SetValue(copy, Remap(f.GetValue(v), map));
			}
			return copy;
		}

		// ---- Destroy ----

		static void Kill(Object o)
		{
			if (o.dead) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			// A Transform reaching Kill matches none of the three branches below and is left alive
			// with no message, whereas Unity logs an error when told to destroy a Transform.
			if (go != null)
			{
				List<GameObject> tree = Tree(go, true);
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Disable((MonoBehaviour)c);
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && c.awoken) Call(c, "OnDestroy");
				go.transform.Unlink();
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) Bury(c);
					g.dead = true;
				}
			}
			else if (comp != null && !(comp is Transform))
			{
				if (comp is MonoBehaviour)
				{
					Disable((MonoBehaviour)comp);
					if (comp.awoken) Call(comp, "OnDestroy");
				}
				comp.gameObject.components.Remove(comp);
				Bury(comp);
			}
			else if (comp == null) o.dead = true;
		}

		static void Bury(Component c)
		{
			c.dead = true;
			if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			running.Add(co);
			Advance(co);
			return co;
		}

		// A script's coroutines end with its object's deactivation or its destruction.
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.ToArray()) if (co.owner == owner) { co.done = true; running.Remove(co); }
		}

		/// <summary>Runs the coroutine to its next wait (nested iterators run in place, to their end).</summary>
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = e.Current;
				co.frame = Time.frameCount;
				co.wait = y;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.done) continue;
					other.waiters.Add(co);
					return;
				}
				if (y is WaitForSeconds) co.until = Time.now + ((WaitForSeconds)y).seconds;
				else if (y != null && !(y is WaitForEndOfFrame) && y.GetType().GetProperty("isDone") == null) co.wait = null;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
			foreach (Coroutine w in co.waiters.ToArray()) if (!w.done) Advance(w);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.done || co.wait is Coroutine) return false;
			if (co.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || co.frame >= Time.frameCount) return false;
			if (co.wait is WaitForSeconds) return Time.now >= co.until - 1e-6;
			if (co.wait != null) return (bool)co.wait.GetType().GetProperty("isDone").GetValue(co.wait);
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in running.ToArray()) if (Ready(co, endOfFrame)) Advance(co);
		}

		// ---- the frame ----

		static bool Runs(Component c) { Behaviour b = c as Behaviour; return b != null && !b.dead && b.enabled && b.gameObject.activeInHierarchy && (b.awoken || !(b is MonoBehaviour)); }

		// The frame's messages, looked up once per kind of script.
		const int StartMsg = 0, FixedUpdateMsg = 1, UpdateMsg = 2, LateUpdateMsg = 3;
		static readonly Dictionary<Type, MethodInfo[]> loopCache = new Dictionary<Type, MethodInfo[]>();
		static MethodInfo Loop(Component c, int message)
		{
			if (c.loop == null && !loopCache.TryGetValue(c.GetType(), out c.loop))
			{
				c.loop = loopCache[c.GetType()] = new MethodInfo[4];
				string[] names = { "Start", "FixedUpdate", "Update", "LateUpdate" };
				for (int i = 0; i < 4; i++) c.loop[i] = Method(c.GetType(), names[i], false);
			}
			return c.loop[message];
		}

		static object Invoke(MethodInfo m, Component c)
		{
			try { return m.Invoke(c, null); }
			catch (Exception e) { Report(e); return null; }
		}

		static void Message(int message)
		{
			foreach (Component c in components.ToArray())
			{
				if (!c.started) continue;
				MethodInfo m = Loop(c, message);
				if (m != null && Runs(c)) Invoke(m, c);
			}
		}

		internal static void Frame()
		{
			inFrame = true;
			try { RunFrame(); }
			finally { inFrame = false; }
		}

		static void RunFrame()
		{
			Time.Advance();
			Input.NextFrame();
			// Components made by a Start are started in the same pass, as in Unity.
			for (bool any = true; any; )
			{
				any = false;
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.started || !Runs(c)) continue;
					any = c.started = true;
					MethodInfo m = Loop(c, StartMsg);
					object r = m != null ? Invoke(m, c) : null;
					if (r is IEnumerator && !c.dead) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
				}
			}
			// FixedUpdate is sent exactly once per frame while the time scale is above zero,
			// whereas Unity sends it on a fixed timestep, which can be zero or several times in
			// one frame.
			if (Time.timeScale > 0) Message(FixedUpdateMsg);
			Message(UpdateMsg);
			RunCoroutines(false);
			foreach (Component c in components.ToArray()) if (!(c is MonoBehaviour) && Runs(c)) { try { ((Behaviour)c).EngineUpdate(); } catch (Exception e) { Report(e); } }
			Message(LateUpdateMsg);
			// Destroyed objects are gone before rendering, so before the end-of-frame coroutines.
			FlushDestroy();
			RunCoroutines(true);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			FlushDestroy();
			LoadPending();
			if (quitRequested) Quit();
		}

		static void FlushDestroy()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				Kill(o);
			}
			objects.RemoveAll(g => g.dead);
			components.RemoveAll(c => c.dead);
		}

		/// <summary>A level load waits for the end of the frame (or of the level load under way).</summary>
		internal static void RequestLevel(int index)
		{
			levelToLoad = index;
			if (!inFrame && !loading) LoadPending();
		}

		static void LoadPending()
		{
			while (levelToLoad >= 0)
			{
				int index = levelToLoad;
				levelToLoad = -1;
				LoadLevel(index);
			}
		}

		static void LoadLevel(int index)
		{
			loading = true;
			try
			{
				foreach (GameObject g in objects.ToArray()) if (!g.dead && g.transform.parent == null && !g.keep) Kill(g);
				FlushDestroy();
				Application.loadedLevel = index;
				Application.loadedLevelName = levels[index].Key;
				Time.levelStart = Time.now;
				Batch(() => { try { levels[index].Value(); } catch (Exception e) { Report(e); } });
				Host.Log("Level loaded: " + levels[index].Key);
				foreach (Component c in components.ToArray()) if (c is MonoBehaviour && Runs(c)) { object r; Call(c, "OnLevelWasLoaded", index, true, out r); }
				FlushDestroy();
			}
			finally { loading = false; }
		}

		internal static void Quit()
		{
			quitRequested = false;
			quitCancelled = false;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour && !c.dead && c.awoken && c.gameObject.activeInHierarchy) Call(c, "OnApplicationQuit");
			if (!quitCancelled) Host.HasQuit = true;
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects) { g.dead = true; foreach (Component c in g.components) c.dead = true; }
			objects.Clear();
			components.Clear();
			toDestroy.Clear();
			running.Clear();
			levels.Clear();
			pending = null;
			inFrame = loading = quitRequested = quitCancelled = false;
			levelToLoad = -1;
		}
	}
}
