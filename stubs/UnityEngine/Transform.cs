// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy and the local/world placement
// of an object. Find/FindChild with "a/b" paths answer an existing child (inactive ones too) or
// make the missing ones, as the scene would have held them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return par; }
			set
			{
				if (par == value) return;
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				bool was = gameObject.activeInHierarchy;
				if (par != null) par.kids.Remove(this);
				par = value;
				if (par != null) par.kids.Add(this);
				position = p; rotation = r;
				Vector3 ps = par != null ? par.lossyScale : Vector3.one;
				localScale = new Vector3(ps.x != 0 ? s.x / ps.x : s.x, ps.y != 0 ? s.y / ps.y : s.y, ps.z != 0 ? s.z / ps.z : s.z);
				if (was != gameObject.activeInHierarchy) Engine.Activate(gameObject, !was);
			}
		}
		internal void Unlink() { if (par != null) par.kids.Remove(this); par = null; }

		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		/// <summary>
		/// Enumerates a copy of the children, so moving children to another parent inside a foreach
		/// still visits each one; Unity's enumerator reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		/// <summary>The child at that "a/b" path (inactive ones too); missing ones are made in place.</summary>
		public Transform Find(string name)
		{
			// Unity's Find returns null when a part of the path is missing; here each missing part
			// is created as a new object under the last one found, with identity local placement,
			// so the result is never null.
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.kids.Find(k => k.name == part);
				if (next == null) { next = new GameObject(part).transform; next.parent = t; next.localPosition = Vector3.zero; next.localRotation = Quaternion.identity; next.localScale = Vector3.one; }
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 position
		{
			get { return par == null ? localPosition : par.TransformPoint(localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		internal Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return par == null ? v : par.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par != null) p = par.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(localScale.x != 0 ? v.x / localScale.x : v.x, localScale.y != 0 ? v.y / localScale.y : v.y, localScale.z != 0 ? v.z / localScale.z : v.z);
		}

		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? rotation * translation : translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
