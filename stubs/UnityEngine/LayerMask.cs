// Stand-in for the Unity engine (UnityEngine): LayerMask, a bit mask of layers, with the project's fixed layer table.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// The project's layers: Unity's built-in ones and those the scripts name or use by number
		// (8 and 11 are the interface's, 10 the player ponies', 14 the AI ponies').
		static readonly string[] layers = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"GUI2D", "", "Player", "GUI2DPause", "", "", "AI", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
		};

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

		public static string LayerToName(int layer) { return layer >= 0 && layer < layers.Length ? layers[layer] : ""; }
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(layers, layerName);
		}
	}
}
