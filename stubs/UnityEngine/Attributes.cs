// Stand-in for the Unity engine (UnityEngine): the attributes the scripts use, and SendMessageOptions.
using System;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only a single type is taken here; Unity's RequireComponent also has constructors for two
		/// and three types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
