// Stand-in for GFRectGrid (the rectangular grid of the grid framework): grid points lie every
// spacing from the object's position (its rotation is not taken into account); renderGrid switches
// the grid's drawing in build mode.
using UnityEngine;

public class GFRectGrid : MonoBehaviour
{
	public Vector3 spacing = Vector3.one;
	public bool renderGrid;

	// The grid point closest to a world position, in world space.
	public Vector3 NearestVertexW(Vector3 world)
	{
		Vector3 local = world - transform.position;
		Vector3 cell = new Vector3(Mathf.Round(local.x / spacing.x), Mathf.Round(local.y / spacing.y), Mathf.Round(local.z / spacing.z));
		return transform.position + Vector3.Scale(cell, spacing);
	}
}
