// Stand-in for the match-3 kit's ColumnScript (behind ColumnManager): a column's index.
using UnityEngine;

public class ColumnScript : MonoBehaviour
{
	public int columnIndex;
}
