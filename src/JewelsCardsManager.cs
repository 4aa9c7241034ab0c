using UnityEngine;

public class JewelsCardsManager : MonoBehaviour {
	
	public static JewelsCardsManager instance;

	public int columns;
	public int rows;
	public int item;
	public int spacing;
	public int padding;
	
	public int w;
	public int h;
	
	public string[] nameSprite;
	
	
	void Awake(){
		instance = this;
		UIItemStorage _items = GetComponent<UIItemStorage>();
		columns = _items.maxColumns;
		rows = _items.maxRows;
		item = _items.maxItemCount;
		spacing = _items.spacing;
		padding = _items.padding;
		
		// More items than one row: width is the full column count; otherwise the one row is as
		// wide as its items.
		if(item > columns) {
			w = columns * spacing + 2 * padding;	
		}else{
			w = spacing * item +2* padding;
		}
		
		if(item == columns*rows){
			h = rows*spacing +2*padding;
		}else{
			// A partly filled last row still takes a full spacing: 10 items in 4 columns gives 2
			// rows plus one more.
			h = (item  / columns)*spacing  +2*padding;
			if(item % columns >0) {
				h+=spacing;
			}
		}
		
		UIWidget widget = GetComponent<UIWidget>();
		widget.width = w;
		widget.height = h;
		
		// Puts the widget's centre at the origin, shifted down by 50 like the board frame.
		transform.localPosition = new Vector3(-w/2,(h/2)-50,0);
	}
	
	// Use this for initialization
	void Start () {
		int spriteIndex ;
		int childIndex=0;
		for(int i=0; i < columns; i++){
			
			for(int j=0; j < rows;j++){
				spriteIndex = Random.Range(0,nameSprite.Length);
				// Children are expected in column-major order and at least columns*rows of them.
				transform.GetChild(childIndex).gameObject.name = i+""+j;
				transform.GetChild(childIndex).GetComponent<UISprite>().spriteName = nameSprite[spriteIndex];
				
				
				childIndex++;
			}
		}
	}
	
	void check(){
		string a = null;
		string b = null;
		string c = null;
		int equalCount = 0;
		for(int i=0; i < columns;i++){
			equalCount = 0;
			for(int j=0; j < rows-1; j++){
				a = GameObject.Find(i+""+j).GetComponent<UISprite>().spriteName;
				b =	GameObject.Find(i+""+(j+1)).GetComponent<UISprite>().spriteName;
				if(a==b) {
					equalCount++;
				}else{
					equalCount=0;
				}
				
				// After the third equal sprite in a line its last one is recolored; equalCount
				// starts again at each line, so a run does not carry into the next one.
				if(equalCount == 2){
					do{
						c = nameSprite[Random.Range(0,nameSprite.Length)];
					}while(b == c);
					
					GameObject.Find(i+""+(j+1)).GetComponent<UISprite>().spriteName = c;
				}
			}
		}
		
		
		for(int j=0; j < rows; j++){
			equalCount = 0;
			for(int i=0; i < columns-1;i++){
				a = GameObject.Find(i+""+j).GetComponent<UISprite>().spriteName;
				b =	GameObject.Find((i+1)+""+j).GetComponent<UISprite>().spriteName;
				if(a==b) {
					equalCount++;
				}else{
					equalCount=0;
				}
				
				if(equalCount == 2){
					do{
						c = nameSprite[Random.Range(0,nameSprite.Length)];
					}while(b == c);
					
					GameObject.Find((i+1)+""+j).GetComponent<UISprite>().spriteName = c;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
