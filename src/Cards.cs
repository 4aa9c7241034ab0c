/*
 * Lays out a puzzle grid and deals shuffled tiles. Awake sizes the grid and its sibling Background
 * from UIItemStorage. Start picks one of four puzzle types and builds the tile names. The first
 * Update that finds children names each child in order and gives it a random, unused tile sprite,
 * and does this once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cards : MonoBehaviour {

	private int cCount;
	private bool change = false;

	private string[] nameCards;
	private List<int> cards;
	private int type;

	//options items
	public UISprite screen;
	public TweenScale startPanel;
	public int columns;
	public int rows;
	public int item;
	public int spacing;
	public int padding;
	public int w;
	public int h;

	void Awake () {
		
		UIItemStorage storage = GetComponent<UIItemStorage>();
		
		columns = storage.maxColumns;
		rows = storage.maxRows;
		item = storage.maxItemCount;
		spacing = storage.spacing;
		padding = storage.padding;
		
		if (item > columns) {
			w = columns*spacing + 2*padding;
		}
		else {
			w = spacing*item + 2*padding;
		}
		
		// A full grid uses every row; otherwise it uses whole rows plus one for a partial row. For
		// example, 10 items in 4 columns with spacing 100 and padding 10 give 2*100+20 = 220, plus
		// 100 = 320.
		if (item == columns*rows) {
			h = rows*spacing + 2*padding;
		}
		else {
			h = (item/columns)*spacing + 2*padding;
			if (item%columns > 0) {
				h += spacing;
			}
		}	
		
		
		UIWidget uiWidget = GetComponent<UIWidget>();
		uiWidget.width = w;
		uiWidget.height = h;
		
		//background resize
		UIWidget background = transform.parent.FindChild("Background").GetComponent<UIWidget>();
		background.width = w;
		background.height = h;
		background.gameObject.transform.localPosition = new Vector3(-w/2, h/2-50, 0f);
		
		//reposition grids
		transform.localPosition = new Vector3(-w/2, h/2-50, 0f);
	}
	
	void Start () {
		nameCards = new string[item];
		cards = new List<int>();
		type = Random.Range(0, 4);
		screen.spriteName = "Puzzle" + type;
		startPanel.Toggle();
		for (int i = 0; i < item; i++) {
			cards.Add(i);
			nameCards[i] = type + string.Empty + (i+1);
		}
	}
	
	void Update () {
		if( cCount == 0 ) {
			cCount = transform.childCount;
		}
		if( cCount > 0 && !change) {
			int r;
			for (int i = 0; i < cCount; i++) {
				// Child i is named like the tile that belongs there, so a tile is in place when
				// its sprite name equals its object name.
				transform.GetChild(i).gameObject.name = type + string.Empty + (i+1);
				r = Random.Range(0, cards.Count);
				transform.GetChild(i).GetComponent<PuzzleItemController>().SetSprite(nameCards[cards[r]]);
				cards.RemoveAt(r);
			}
			change = true;
		}
	}
}
