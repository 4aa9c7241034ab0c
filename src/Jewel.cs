/*
 * Per-cell board record: jewel type, scene object and grid index.
 */
using UnityEngine;

[System.Serializable]
public class Jewel {
		
		public string name;
		public int type;
		public GameObject go;
		public Vector2 index;
		
	}
