/*
 * Runs a match-three board. Start fills a grid with random types, spawns one sprite object per
 * cell and rerolls until no run of three is left. A press records the first jewel, and Update
 * picks a second one under the pointer and tweens the two into each other's cells. When the second
 * tween ends, CheckMove tests the swap on a copy of the grid, then either commits it and clears
 * runs or tweens the pair back. ClearMatch drops jewels, refills columns, scores the runs and
 * checks again after a delay. Check refills the shared matchList, and Move and ClearMatch read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JewelsCardCreate: MonoBehaviour {
	/// <summary>
	/// Set in Awake; JewelInfo.Start registers each jewel's handlers against it.
	/// </summary>
	public static JewelsCardCreate instance;
	
	public int rows;
	public int colums;
	
	/// <summary>
	/// Indexed [first, second]: the first index (range rows) is the horizontal cell and the second
	/// (range colums) counts cells down from the top. Cells keep their Jewel objects; only go is
	/// nulled while clearing.
	/// </summary>
	public Jewel[,] jewels;
	/// <summary>
	/// Scratch copy on which CheckMove tests a swap.
	/// </summary>
	Jewel[,] moveJewels;
	public int typeCount;
	
	public float timeGames = 120;
	    
    public Vector3 startPosition = Vector3.zero;
	
	public UILabel labelTime;
	public UILabel labelMoney;
	/// <summary>
	/// Displayed score, counted up toward addPoints in Update.
	/// </summary>
	public int pkt;
	
	public List<Match> matchList = new List<Match>();
    /// <summary>
    /// Type ids 0 to typeCount-1, filled in Start; Move copies it to pick a different type.
    /// </summary>
    public List<int> matchType = new List<int>();
		
    public int padding = 10;
    public int spacing = 128;
    
	public GameObject prefab;
	public GameObject prefabParent;
	
	public GameObject template;
	
	public UIWidget widget;
	public UIWidget widgetBackground;
	public UIItemStorage itemsBackground;
	
	public GameObject first;
	public GameObject second;
	
	public GameObject particle;
	
	public bool isPress =false;
	
	int secondsLeft;
	int layer;
	Camera guiCamera;

 	public float speed=10;
 	int addPoints = 0;
 	
 	UICamera _camera;
 	
 	/// <summary>
 	/// Cleared-jewel count per column, indexed by a jewel's first grid index; AddNewJewele spawns
 	/// that many and then zeroes it.
 	/// </summary>
 	public int[] newJewele;
 	
	void Awake(){
		instance = this;
		jewels = new Jewel[rows,colums];
		moveJewels = new Jewel[rows,colums];
		newJewele = new int[colums];
		ClearNewJewele();
        // Layer mask for layer 8 alone, so the pointer raycast in Update hits only colliders on
        // that layer.
        layer = 1 << 8;
        
        GameObject guiCamObj = GameObject.FindGameObjectWithTag("GUICamera");
        if(guiCamObj){
        	guiCamera = guiCamObj.GetComponent<Camera>();
        }
        _camera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<UICamera>();
	}
			
	// Use this for initialization
	void Start () {
		// halfWidth comes from rows and halfHeight from colums; with 8x8 at spacing 128 both are
		// 512, and the 50 offset shifts the frame down.
		int halfWidth = rows*spacing/2;
		int halfHeight = colums*spacing/2;
		widget.leftAnchor.absolute = -halfWidth - padding;
		widget.rightAnchor.absolute = halfWidth + padding;
		widget.topAnchor.absolute = halfHeight + padding -50;
		widget.bottomAnchor.absolute = -halfHeight - padding +50;

		itemsBackground.maxItemCount = rows * colums;
		itemsBackground.maxRows = rows;
		itemsBackground.maxColumns = colums;
		
		itemsBackground.padding = padding;
		itemsBackground.spacing = spacing;
		itemsBackground.enabled =true;

		widgetBackground.leftAnchor.absolute = -halfWidth - padding;
		widgetBackground.rightAnchor.absolute = halfWidth + padding;
		widgetBackground.topAnchor.absolute = halfHeight + padding -50;
		widgetBackground.bottomAnchor.absolute = -halfHeight - padding +50;
		
		for(int i=0; i<typeCount;i++){
		    matchType.Add( i );
		}
		
		for (int i = 0; i < rows; i++){
			for (int j = 0; j < colums; j++) {
				jewels[i,j] = new Jewel();
				jewels[i,j].type = UnityEngine.Random.Range(0,typeCount);
				jewels[i,j].index = new Vector2(i,j);
			}
		}
				
		// PutJewels needs the types set above, and Move recolors the sprites PutJewels creates, so
		// this order is required.
		PutJewels();
		Move();
	}
	
	void PutJewels(){
		for (int x = 0; x < rows; x++){
	 		for (int y = 0; y < colums; y++) {
	 			GameObject go = NGUITools.AddChild(gameObject, template);
				Transform t = go.transform;
				t.parent = prefabParent.transform;
				t.localScale = Vector3.one;
				// Cell centre, with y growing downward: padding 10, spacing 128 and cell (2,3)
				// give (330, -458).
				t.localPosition = new Vector3(padding + (x+ 0.5f) * spacing  , -padding  - (y +0.5f) * spacing ,0);
				go.GetComponent<JewelInfo>().index = jewels[x,y].index;
				go.name = x + "" + y;
				// Type 0 uses sprite gem1.
				go.GetComponent<UISprite>().spriteName = "gem" + (jewels[x,y].type + 1);
				jewels[x,y].go = go;
			}
		}
	}
	
	/// <summary>
	/// Scans every horizontal line and then every vertical line of tab for runs of three or more
	/// equal types, appending each to matchList after clearing it. Returns whether any run was
	/// found.
	/// </summary>
	bool Check(Jewel[,] tab){
		int type = 0;	
		int runLength = 0;
	    Match m = new Match();
	   	matchList.Clear();
	   	
		for(int x=0; x < colums; x++) {
			runLength = 0;
			// -1 equals no type, so the first cell of each line always starts a new run.
			type = -1;
			
			for(int y=0; y < rows; y++){
				
				if(tab[y,x].type == type){
					runLength++;
					m.jewels.Add(new Vector2(y,x));
				}
				
				// A run closes on a type change or at the line's last cell. For example, with
				// types A A A B, at B runLength is 3, the A run [0,1,2] is recorded, and B starts
				// a new run of 1.
				if (tab[y,x].type != type || y==rows-1){
					if(runLength>=3) {
						m.type = type;
						matchList.Add(m);
					}
					
					type = tab[y,x].type;
					runLength=1;
					
					m = new Match();
					m.jewels.Add(new Vector2(y,x));
				}	
			}
		}

		
		// Column runs are appended after all row runs; ClearMatch relies on this order.
		for(int y=0; y < rows; y++) {
			runLength = 0;
			type = -1;
			
			for(int x=0; x < colums; x++){
				
				if(tab[y,x].type == type){
					runLength++;
					m.jewels.Add(new Vector2(y,x));
				}
				
				if (tab[y,x].type != type || x==colums-1){
					if(runLength>=3) {
						m.type = type;
						matchList.Add(m);
					}
					
					type = tab[y,x].type;
					runLength=1;
					
					m = new Match();
					m.jewels.Add(new Vector2(y,x));
				}
			}
		}
		
		if(matchList.Count  >= 1){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// The first pass reads whatever matchList holds, which is empty at Start. The loop only ends
	/// after a Check that finds no run.
	/// </summary>
	void Move(){
		do {
		    List<int> otherTypes;
			for (int j = 0; j < matchList.Count; j++) {	
				otherTypes = new List<int>(matchType);
				// jewels[0] is the run's first cell, so recoloring it shortens the run by one. A
				// run of five is still a run and is recolored again on the next pass.
				Jewel jewel = jewels[(int)matchList[j].jewels[0].x,(int)matchList[j].jewels[0].y];

				otherTypes.Remove(jewel.type);       
				
				// Any type but the jewel's own may come: the int Random.Range excludes its upper
				// bound, the list's count.
				int newType = otherTypes[UnityEngine.Random.Range(0,otherTypes.Count)];
			
			    jewel.type = newType; 
			    jewel.go.GetComponent<UISprite>().spriteName = "gem"+(newType+1);
			}
		}while (Check(jewels));
	}

	/// <summary>
	/// Only the first press counts until Update clears isPress.
	/// </summary>
	public void PressedItem(){
		if(!isPress){
			first = UIEventTrigger.current.gameObject;
			
			isPress = true;
		}
	}
	
	/// <summary>
	/// Fires when any jewel's position tween ends, but acts only for the second swapped jewel, so
	/// each swap is checked once.
	/// </summary>
	public void CheckMove(){
		if(UITweener.current && UITweener.current.gameObject == second){
			
			Vector2 firstIndex = first.GetComponent<JewelInfo>().index;
			Vector2 secondIndex = second.GetComponent<JewelInfo>().index;
				
			// The copy has its own Jewel objects, so the type swap below leaves jewels untouched.
			moveJewels = CloneArray(jewels);
			ReplaceItem(firstIndex,secondIndex,moveJewels,false);

			// The real grid only differs from the copy by the swap, so matchList from this Check
			// gives the right positions for ClearMatch.
			if(Check(moveJewels)){
				ReplaceItem(firstIndex,secondIndex,jewels,true);
				ClearMatch();
			}else{
				// The JewelInfo indexes were never changed, so forward=false tweens each jewel
				// back to its own cell.
				MovePositionItems(first,second,false);
			}	
			// With second cleared, the return tween's end no longer matches it, so the swap isn't
			// checked again.
			first = null;
			second =null;
		}
	}
	/// <summary>
	/// For each run, drops the jewels above every cleared cell and counts the cleared cells per
	/// column. It then scores the run and shows a points label. Finally it spawns replacements and
	/// starts a delayed recheck.
	/// </summary>
	void ClearMatch(){
		int num=0;
		if(matchList.Count>0){
		bool sameColumn;
		// The runs' jewels are taken before any of them falls; a jewel in a row run and a column
		// run (an L or a T) is cleared once, in the column run, which is listed later.
		List<GameObject> runJewels = new List<GameObject>();
		foreach(Match m in matchList){
			foreach(Vector2 v in m.jewels){
				GameObject runJewel = jewels[(int)v.x,(int)v.y].go;
				int taken = runJewels.IndexOf(runJewel);
				if(taken >= 0){
					runJewels[taken] = null;
				}
				runJewels.Add(runJewel);
			}
		}
		int n = 0;
		for(int i=0;i<matchList.Count;i++){
			num = matchList[i].jewels.Count;
			
			for(int j=0; j<num;j++){
				
				//sprawdza czy elementy są w jednej kolumnie
				//jeśli tak to nie zeruje=null pola w tablicy(bo wszystko jeden po drugim idzie w dół
				if(matchList[i].jewels[0].x == matchList[i].jewels[num-1].x){
					sameColumn =true;
				}else{
					sameColumn=false;
				}
				
				// n walks runJewels in the same order as the runs, so each run position gets its
				// object. A null entry is cleared in a later run instead.
				GameObject clearedJewel = runJewels[n++];
				
				// The index is read from the object rather than the run, since an earlier row run
				// may already have dropped it. For example, a column run at rows 0-2 above a row
				// run at row 5 sits at rows 1-3 by then.
				if(clearedJewel != null){
					//index usuwanego elementu 
					Vector2 scanIndex = clearedJewel.GetComponent<JewelInfo>().index;
				
					//pozycja usuwa9nego elementu
					Vector3 targetPosition = new Vector3(padding + (scanIndex.x + 0.5f ) * spacing, -padding -(scanIndex.y+0.5f)* spacing,0);
				
					//indek nowano miejsca na planszy
					Vector2 targetIndex = clearedJewel.GetComponent<JewelInfo>().index;
					
					// Row 0 has nothing above it.
					if(scanIndex.y >0){
						do{
						scanIndex.y--;
						
						//nowy Gameobject na płaszy
						GameObject falling = jewels[(int)scanIndex.x,(int)scanIndex.y].go;
				
						if(falling != null){
								// A row run shifts the column above each of its jewels. A column
								// run shifts only at its lowest jewel. For a column run at rows
								// 3-5, rows 3 and 4 are nulled first; the scan from row 5 then
								// skips them and moves rows 2, 1 and 0 to rows 5, 4 and 3.
								if((sameColumn==true && j == num-1) || sameColumn==false){
								MoveItems(falling,targetPosition);
								falling.GetComponent<JewelInfo>().index = targetIndex;

								jewels[(int)targetIndex.x,(int)targetIndex.y].go = falling;
								jewels[(int)targetIndex.x,(int)targetIndex.y].type = jewels[(int)scanIndex.x,(int)scanIndex.y].type;
								// The cell left behind is empty, so a later run in this column skips it.
								jewels[(int)scanIndex.x,(int)scanIndex.y].go = null;
								
								// The next jewel found lands one cell higher.
								targetIndex.y--;
								targetPosition = new Vector3(padding + (targetIndex.x + 0.5f ) * spacing, -padding -(targetIndex.y+0.5f)* spacing,0);
								}
						}
					}while(scanIndex.y > 0);
					}
					
						//index usuwanego elementu
						Vector2 clearedIndex = clearedJewel.GetComponent<JewelInfo>().index;  
						
						// Starts the jewel's scale tween; the object is not destroyed here.
						clearedJewel.GetComponent<TweenScale>().PlayForward();

						if(sameColumn==true && j != num-1) {
							jewels[(int)clearedIndex.x,(int)clearedIndex.y].go = null;
						}
						
					// One replacement per cleared jewel in its column.
					newJewele[(int)clearedJewel.GetComponent<JewelInfo>().index.x]++;	
				}
			}		
			
			int runLength = matchList[i].jewels.Count ; 
					
			// Each jewel scores 10, plus 100 for each jewel past three: 3 gives 30, 4 gives 140
			// and 5 gives 250. A jewel shared by two runs counts in both.
			addPoints += runLength * 10 + (matchList[i].jewels.Count -3) * 100;
			// Receives the running total, not this run's score.
			MinigameManager.instance.points = addPoints;
			
			//animacja punktów
			GameObject pointsLabel = (GameObject)Instantiate(particle);
			pointsLabel.GetComponent<UILabel>().text = (runLength*10 + (matchList[i].jewels.Count -3)*100) + "";
			
			// The label sits midway between the run's end positions; (2,4) and (5,4) give (3.5, 4)
			// because the coordinates are floats.
			float x = (matchList[i].jewels[0].x + matchList[i].jewels[(runLength-1)].x)/2;
			float y = (matchList[i].jewels[0].y + matchList[i].jewels[(runLength-1)].y)/2;
			
			Vector3 Pos = new Vector3(padding + (x + 0.5f ) * spacing, -padding -(y+0.5f)* spacing, 0);
						
			pointsLabel.transform.parent = prefabParent.transform;
			pointsLabel.transform.localScale = Vector3.one;
			pointsLabel.transform.localPosition = Pos;
		}

		//dodawanie elementów
		AddNewJewele();
		matchList.Clear();

		// After 1.6 s, time checks the settled board and clears any new runs, so cascades continue
		// until a check finds none.
		StartCoroutine("time");
		}
	}
	/// <summary>
	/// For column i with k cleared jewels, spawns k objects stacked above the board and tweens them
	/// into rows k-1 down to 0. With k=3, j=1 starts at row -1 and lands on row 2, and j=3 starts
	/// at row -3 and lands on row 0. Types are random, so any new runs wait for the delayed check.
	/// </summary>
	void AddNewJewele(){
		for(int i =0; i<newJewele.Length; i++){
			for(int j=1; j <=newJewele[i];j++){
	 			GameObject go = NGUITools.AddChild(gameObject, template);
				Transform t = go.transform;
				
				t.parent = prefabParent.transform;
				t.localScale = Vector3.one;
				
				t.localPosition = new Vector3(padding + (i+ 0.5f) * spacing  , -padding  - (-j +0.5f) * spacing , 0);
				
   			    Vector2 target = new Vector2(padding + (i+ 0.5f) * spacing, -padding - (newJewele[i]-j + 0.5f) * spacing);
			 
			    MoveItems(go,target);
			
				go.GetComponent<JewelInfo>().index = new Vector2(i,newJewele[i]-j);
				go.name = i + "" + (newJewele[i]-j);
				int type = UnityEngine.Random.Range(0,typeCount);
				go.GetComponent<UISprite>().spriteName = "gem" + (type + 1);
				jewels[i,(newJewele[i]-j)].go = go;
				jewels[i,(newJewele[i]-j)].type = type;
			}
		}
		
		ClearNewJewele();
	}

 void ClearNewJewele(){
		for(int i =0; i<newJewele.Length; i++){
		  newJewele[i] = 0;
		}
	}
	
	
	/// <summary>
	/// Always swaps the two cells' types. With replaceSprites it also swaps their objects and
	/// writes each object's new cell into its JewelInfo.
	/// </summary>
	void ReplaceItem(Vector2 firstIndex, Vector2 secondIndex, Jewel[,] tab, bool replaceSprites){
  	 	int firstType = tab[(int)firstIndex.x, (int)firstIndex.y].type;
		int secondType = tab[(int)secondIndex.x, (int)secondIndex.y].type;
		tab[(int)firstIndex.x,(int)firstIndex.y].type = secondType;
		tab[(int)secondIndex.x,(int)secondIndex.y].type = firstType;
		if(replaceSprites){
			GameObject firstJewel = tab[(int)firstIndex.x,(int)firstIndex.y].go;
			GameObject secondJewel = tab[(int)secondIndex.x,(int)secondIndex.y].go;
			
			tab[(int)firstIndex.x, (int)firstIndex.y].go.GetComponent<JewelInfo>().index = new  Vector2(secondIndex.x,secondIndex.y);
			tab[(int)secondIndex.x, (int)secondIndex.y].go.GetComponent<JewelInfo>().index = firstIndex;
			
			tab[(int)firstIndex.x, (int)firstIndex.y].go = secondJewel;
			tab[(int)secondIndex.x, (int)secondIndex.y].go = firstJewel;
		}
	}
	
	/// <summary>
	/// Creates a new Jewel for each cell with the same field values; the go references are shared,
	/// so only field changes stay local to the copy.
	/// </summary>
	Jewel[,] CloneArray(Jewel[,] tab){
		Jewel[,] a = new Jewel[tab.GetLength(0),tab.GetLength(1)];
		for(int i = 0; i < tab.GetLength(0); i++){
			for (int j = 0; j < tab.GetLength(1); j++){
				a[i,j] = new Jewel();
				a[i,j].type = tab[i,j].type;
				a[i,j].go = tab[i,j].go;
				a[i,j].name = tab[i,j].name;
				a[i,j].index = tab[i,j].index;
			}
		}
		return a;
	}
	
	void Update () {
		if(addPoints > pkt){
			// Each frame adds deltaTime*speed, truncated to an int; for example, speed 600 at 0.02
			// s adds 12.
			pkt+= (int)(Time.deltaTime * speed);
			labelMoney.text =pkt +"";
		}
		
		timeGames -= Time.deltaTime;
     	 // Truncated to whole seconds, so 125.7 shows as 02:05.
     	 secondsLeft = (int)timeGames;
     	  int minutes = secondsLeft / 60; // minut
     	  int seconds = secondsLeft % 60; // sekund
	  
	  	labelTime.text = minutes.ToString("D2") + ":" + seconds.ToString("D2");
	  	
		if(isPress && guiCamera != null){
			Ray mouse = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(mouse, out hit,Mathf.Infinity,layer)) {
				Vector2 c1 = first.GetComponent<JewelInfo>().index;
				Vector2 c2 = hit.collider.gameObject.GetComponent<JewelInfo>().index;
		  		// Any jewel with a different index becomes second. Disabling the NGUI camera stops
		  		// input until CameraEnabled runs at a position tween's end.
		  		if (c2 != c1 && first !=null) {
					second = hit.collider.gameObject;
					_camera.enabled = false;
					MovePositionItems(first, second,true);
					isPress = false;
				}
			}
     	}	
	}
	
	/// <summary>
	/// Registered on every jewel's position tween end.
	/// </summary>
	public void CameraEnabled(){
		_camera.enabled = true;
	}
	
	void MovePositionItems(GameObject firstJewel, GameObject secondJewel , bool forward){
				TweenPosition t1 = firstJewel.GetComponent<TweenPosition>();
				TweenPosition t2 = secondJewel.GetComponent<TweenPosition>();
				
				t1.delay = 0;
				t2.delay = 0;
				
				// Targets come from each jewel's JewelInfo index, not from its current transform.
				Vector3 v1 = new Vector3(padding + (firstJewel.GetComponent<JewelInfo>().index.x + 0.5f ) * spacing, -padding -(firstJewel.GetComponent<JewelInfo>().index.y+0.5f)* spacing,0);
				Vector3 v2 = new Vector3(padding + (secondJewel.GetComponent<JewelInfo>().index.x + 0.5f) * spacing, -padding - (secondJewel.GetComponent<JewelInfo>().index.y + 0.5f) * spacing ,0);
				// forward=true moves the tiles into each other's places; false plays the swap back
				// after a move with no match.
				if(forward){
				t1.from = v1;
				t1.to = v2;
				
				t2.from = v2;
				t2.to = v1;
				}else{
				t1.from = v2;
				t1.to = v1;
				
				t2.from = v1;
				t2.to = v2;
				}
				t1.ResetToBeginning();
				t2.ResetToBeginning();
	
				t1.PlayForward();
				t2.PlayForward();
				t1.delay = 0.6f;
				t2.delay = 0.6f;
	}
	
	void MoveItems(GameObject jewel, Vector2 position){
				TweenPosition t1 = jewel.GetComponent<TweenPosition>();
				
				// Starts from where the object is now, so a jewel that is still moving is
				// redirected from its current spot.
				t1.from = jewel.transform.localPosition;
				t1.to = position;
				t1.ResetToBeginning();
	
				t1.PlayForward();
	}
	
	void PrintType(Jewel[,] tab) {
		string line;
		for(int x = 0; x < colums; x++) {
			line = "";
			for(int y = 0; y < rows; y++)
				line = line + tab[y,x].type + " ";
		}            
    }
    
    void PrintTName(Jewel[,] tab) {
		string line;
		for(int x = 0; x < colums; x++) {
			line = "";
			for(int y = 0; y < rows; y++)
				line = line + tab[y,x].go.name + " ";
		}
    }
    
    IEnumerator time(){
    	yield return new WaitForSeconds(1.6f);
    	if(Check(jewels)){
    		ClearMatch();
    	}
    }
}
