/*
 * Builds one child object per level column, each with a ColumnScript holding its index, and spaces
 * them in a row centred on this object, highest x first.
 */
using UnityEngine;
 
public class ColumnManager : MonoBehaviour {
	
	public static ColumnManager instance;
	
	internal ColumnScript[] gameColumns;
	internal int numberOfColumns;
 
	void Awake () {
		instance = this;
	}
 	
	void Start () {
		numberOfColumns = LevelStructure.instance.numberOfColumns;
		gameColumns = new ColumnScript[numberOfColumns];
		for(int i=0; i<gameColumns.Length; i++){
			GameObject column = new GameObject();
			gameColumns[i] = column.AddComponent<ColumnScript>();
			column.transform.parent = transform;
			column.name = "Column " + i.ToString();
		}
		// Integer division keeps the row centred: with 5 columns and gap g, startX is 2g, so
		// columns sit at 2g, g, 0, -g, -2g; with 4 columns it is 1.5g.
		float startX = 2.5f;
		if(numberOfColumns%2==1){
			startX = numberOfColumns/2*GameManager.instance.gapBetweenObjects;
		}else{
			startX = numberOfColumns/2*GameManager.instance.gapBetweenObjects-GameManager.instance.gapBetweenObjects*0.5f;	
		}
		for(int y=0; y<gameColumns.Length; y++){
			if(y<numberOfColumns){
				gameColumns[y].columnIndex = y;
				gameColumns[y].transform.localPosition = new Vector3(startX-y*GameManager.instance.gapBetweenObjects,0,0);
			}else{
				Destroy(gameColumns[y].gameObject);
			}
		}
		ColumnScript[] tmp = gameColumns;
		gameColumns = new ColumnScript[numberOfColumns];
		for(int z=0; z<numberOfColumns; z++){
			gameColumns[z] = tmp[z];
		}
	}

}
