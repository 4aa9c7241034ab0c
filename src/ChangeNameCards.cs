/*
 * Lays out the memory grid and deals paired faces. Awake sizes the grid and Background from
 * UIItemStorage and sets ShowCards' winning score. Start draws item/2 distinct faces and adds two
 * copies of each. The first Update that finds children renames them and gives each a random face
 * from that pool, and does this once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeNameCards : MonoBehaviour {

	private int cCount;
	private bool change = false;

	private string[] nameCards;
	private List<int> cards;

	public int countCards;

	//options grid cards memory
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

		// One pair counts per two items: 12 items with pointsPair 10 give maxPoints 60, the score
		// at which ShowCards.Update declares victory.
		ShowCards.instance.maxPoints = (item/2)*ShowCards.instance.pointsPair;

		// Width: columns wide once items fill a row, else as wide as the items. For example 4
		// columns, spacing 100, padding 10 gives 420.
		if (item > columns) {
			w = columns*spacing + 2*padding;
		}
		else {
			w = spacing*item + 2*padding;
		}
		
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
		List<int> faces = new List<int>();
		for (int i = 0; i < countCards; i++) {
			faces.Add(i);
		}

		cards = new List<int>();

		// Each pair removes its face from the pool, so faces never repeat across pairs; countCards
		// must be at least item/2.
		for (int i = 0; i < item/2; i++) {
			int p = Random.Range(0, faces.Count);
			cards.Add(faces[p]);
			cards.Add(faces[p]);
			faces.RemoveAt(p);
		}
	}

	void Update () {
		if( cCount == 0 ) {
			cCount = transform.childCount;
		}
		if( cCount > 0 && !change) {
			int r;
			for (int i = 0; i < cCount; i++) {
				transform.GetChild(i).gameObject.name = "Card " + i;
				r = Random.Range(0, cards.Count);
				// ShowCards matches two cards by comparing these Reverse sprite names.
				transform.GetChild(i).Find("Reverse").GetComponent<UISprite>().spriteName = "memo" + (cards[r]+1);
				cards.RemoveAt(r);
			}
			change = true;
		}
	}
  }
