/*
 * Stores a column's item availability and jelly values as integer arrays.
 */
using UnityEngine;
 
public class ColumnStructure : MonoBehaviour {
	
	public int[] itemAvailability;
	public int[] jelly;
	
}
