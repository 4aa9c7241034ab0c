// Stand-in for the Unity engine (UnityEngine): Resources, the engine's view of every object.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		/// <summary>Every live component of that kind, on inactive objects too.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (Component c in Engine.components) if (!c.dead && c is T) r.Add((T)(Object)c);
			return r.ToArray();
		}
	}
}
