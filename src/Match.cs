/*
 * One recorded run: its jewel type and ordered grid positions.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Match {
	
	public int type;
	
	public List<Vector2> jewels = new List<Vector2>();
	
}
