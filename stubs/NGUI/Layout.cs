// Stand-in for the NGUI UI package: layout helpers. UIGrid only keeps repositionNow (nothing reads
// where its children are), UIItemStorage fills itself with copies of its template, UIScrollView
// moves its content, and UIDragDropContainer only keeps its target.
using System;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

/// <summary>When it starts, adds maxItemCount copies of its template as children, row by row, maxColumns to
/// a row and at most maxRows rows; the cell centres are padding + (n + 0.5) * spacing from the top left.</summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	public int maxRows = 4;
	public int maxColumns = 4;
	public GameObject template;
	public int spacing = 128;
	public int padding = 10;

	void Start()
	{
		if (template == null) return;
		int count = 0;
		for (int y = 0; y < maxRows; ++y)
		{
			for (int x = 0; x < maxColumns; ++x)
			{
				if (count++ >= maxItemCount) return;
				GameObject go = NGUITools.AddChild(gameObject, template);
				go.transform.localPosition = new Vector3(padding + (x + 0.5f) * spacing, -padding - (y + 0.5f) * spacing, 0f);
			}
		}
	}
}

/// <summary>Scrolled content: moves its transform; it has no content bounds to keep to.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	[NonSerialized] Vector3 mStart;

	void Awake() { mStart = transform.localPosition; }

	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	public void ResetPosition() { transform.localPosition = mStart; }

	public void MoveRelative(Vector3 relative) { transform.localPosition = transform.localPosition + relative; }

	/// <summary>True when the content had to be moved back inside its bounds; with no bounds, never.</summary>
	public bool RestrictWithinBounds(bool instant) { return false; }
}

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}
