// Stand-in for the match-3 kit's LevelStructure (behind ColumnManager): its instance and the
// level's number of columns.
using UnityEngine;

public class LevelStructure : MonoBehaviour
{
	public static LevelStructure instance;

	public int numberOfColumns;

	void Awake()
	{
		instance = this;
	}
}
