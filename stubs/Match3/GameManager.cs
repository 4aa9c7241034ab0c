// Stand-in for the match-3 kit's GameManager (behind ColumnManager): its instance and the gap
// between neighbouring columns.
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public float gapBetweenObjects;

	void Awake()
	{
		instance = this;
	}
}
