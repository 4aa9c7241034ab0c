// Stand-in for the Unity engine (UnityEngine): Resources. There are no asset files; a load gives a
// blank asset of the asked kind named after the path's last part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>A blank asset of that kind; null for kinds that are not assets or cannot be made blank.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract
				|| systemTypeInstance.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return null;
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return asset;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>Every live component of that kind, on inactive objects too.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (Component c in Engine.components) if (!c.dead && c is T) r.Add((T)(Object)c);
			if (typeof(T).IsAssignableFrom(typeof(GameObject))) foreach (GameObject g in Engine.objects) if (!g.dead) r.Add((T)(Object)g);
			return r.ToArray();
		}
	}
}
