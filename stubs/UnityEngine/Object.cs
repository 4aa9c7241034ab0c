// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object. A destroyed
// object equals null and is false, as in Unity; Instantiate clones, Destroy waits for the frame's end.
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string objName = "";

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : objName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			// Any two destroyed objects compare equal here, even distinct ones; Unity compares two
			// non-null references by instance ID, treating a destroyed one as null only against
			// null.
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && dead; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, true, position, rotation); }
		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { if (obj != null) Engine.toDestroy.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}
}
