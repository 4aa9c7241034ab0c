/*
 * Swaps the hardware cursor between two textures: index 0 while the left mouse button is up and 1
 * while it is held. On the farm, switching pauses while BuildManager reports building. On mobile
 * the cursor is hidden and SetCursor does nothing.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour 
{	
	public static CursorManager instance;
	
	public int currentCursor;
	public int previousCursor;
	public Texture2D[] cursor; 	// 0 - ARROW, 1 - PICK
	public Vector2[] hotSpot;	// 0 - ARROW, 1 - PICK
	private CursorMode cursorMode = CursorMode.Auto;
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		if(!PWUtilities.IsMobile())
		{
			currentCursor = 0;
			previousCursor = currentCursor;
			Cursor.SetCursor(cursor[currentCursor], hotSpot[currentCursor], cursorMode);
		}
		else
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			Screen.showCursor = false;
		}
	}
	
	private void Update()
	{
		// During farm building the cursor is left as it is.
		if(Application.loadedLevelName == PWGlobal.Location["FARM"] && !BuildManager.instance.building)
		{
			if(Input.GetMouseButton(0))
			{
				SetCursor(1);
			}
			else
			{
				SetCursor(0);
			}
		}
		else if(Application.loadedLevelName != PWGlobal.Location["FARM"])
		{
			if(Input.GetMouseButton(0))
			{
				SetCursor(1);
			}
			else
			{
				SetCursor(0);
			}
		}
	}
	
	public void SetCursor(int index)
	{
		if(!PWUtilities.IsMobile())
		{
			// Calls the engine only on a change and records the replaced index. cursor and hotSpot
			// must share indices.
			if(currentCursor != index)
			{
				Cursor.SetCursor(cursor[index], hotSpot[index], cursorMode);
				previousCursor = currentCursor;
				currentCursor = index;
			}
		}
	}
	
}
