using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles two-click jewel swaps and clears runs. Jewel objects are named by two digits (tens
/// digit, units digit); grid neighbours differ by 1 or 10.
/// </summary>
public class JewelsGameManager : MonoBehaviour {

	public static JewelsGameManager instance;

	public GameObject first;
	public GameObject second;

	public UICamera _camera;

	public GameObject prefab;
	public string[] nameSprite;

	int count;

	List<GameObject> gameCards;

	void Awake () {
		instance = this;
		gameCards = new List<GameObject>();
		_camera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<UICamera>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called once per click. The first click stores a jewel and the second tries the swap. Two
	/// clicks on the same jewel, or on jewels that are not adjacent, only reset the count.
	/// </summary>
	public void addCard(){
		count++;
		if(count==1){
			first = UIEventTrigger.current.gameObject;
		}else if(count==2){
			second = UIEventTrigger.current.gameObject;
			if(first.name != second.name){		
				int a = int.Parse(first.gameObject.name);
				int b = int.Parse(second.gameObject.name);

				if(b==a-1 || b==a+1 || b==a-10 || b==a+10){
					TweenPosition tween1 = first.GetComponent<TweenPosition>();
					TweenPosition tween2 = second.GetComponent<TweenPosition>();
					
					tween1.from = first.transform.localPosition;
					tween1.to = second.transform.localPosition;
					
					tween2.from = second.transform.localPosition;
					tween2.to = first.transform.localPosition;
					
					tween1.ResetToBeginning();
					tween1.PlayForward();
					
					tween2.ResetToBeginning();
					tween2.PlayForward();
						
					// Names are swapped with the jewels so that each name still gives the grid
					// slot.
					string nameTmp1 = first.name;
					first.name = second.name;
					second.name = nameTmp1;

					// Input is blocked until time() finishes checking for matches.
					_camera.enabled = false;
					StartCoroutine(time(a,b));
				}
			}
			
			count = 0;
		}
	}

	/// <summary>
	/// Collects the jewels of the same sprite that follow position, up to the first empty or
	/// different one. With step 1 the scan stays within the same tens digit, e.g. 23 gives limit=26
	/// and checks 24 and 25. With step 10 it goes up to 55.
	/// </summary>
	void showCardsUp(int position, GameObject go, int step){
		GameObject g;
		string pos = position + " ";
		int limit;
		if(step == 1){
			if(position >= 10){
				limit = int.Parse(pos.Substring(0,1) + "6");
			}else{
				limit = 6;
			}
		}else{
			limit =56;
		}
		
		for(int x=position + step; x<limit; x = x + step){
			if(x<10){
				g = GameObject.Find("0"+x);
			}else{
				g = GameObject.Find(x+"");
			}
			
			if(g.GetComponent<UISprite>().enabled){
				if(go.GetComponent<UISprite>().spriteName == g.GetComponent<UISprite>().spriteName){
					gameCards.Add(g);
				}else{
					break;
				}
			}else{
				break;
			}
		}
	}
	
	/// <summary>
	/// Mirror of showCardsUp. With step -1 on 23 it gives limit=20 and checks 22, 21 and 20.
	/// With step -10 it goes down to 0.
	/// </summary>
	void showCardsDown(int position, GameObject go, int step){
		GameObject g;
		string pos;
		int limit;
		if(step == -1 && position>=10){
			pos = position + " ";
			limit = int.Parse(pos.Substring(0,1) + "0");
		}else{
			limit = 0;
		}
		
		for(int x=position + step; x>=limit; x = x + step){
			if(x<10){
				g = GameObject.Find("0"+x);
			}else{
				g = GameObject.Find(x+"");
			}
			
			if(g.GetComponent<UISprite>().enabled){
				if(go.GetComponent<UISprite>().spriteName == g.GetComponent<UISprite>().spriteName){
					gameCards.Add(g);
				}else{
					break;
				}
			}else{
				break;
			}
		}
	}
	
	void checkCards(GameObject go){
		// Two matching neighbours plus the moved jewel make a run of at least three. Hiding the
		// sprite and collider marks the cell empty and stops clicks on it.
		if(gameCards.Count>=2){
			gameCards.Add(go);
			for(int x=0; x<gameCards.Count; x++){
				gameCards[x].GetComponent<UISprite>().enabled = false;
				gameCards[x].GetComponent<BoxCollider>().enabled = false;
			}
			gameCards.Clear();
			checkEmpty();
		}else{
			gameCards.Clear();
		}
	}
	
	void checkEmpty(){
		GameObject emptyCell;
		GameObject candidate;
		bool next = false;
		// x runs from high to low, so a cell that was emptied gets a smaller first digit in the
		// same y and is filled later in this pass.
		for(int y=0; y<JewelsCardsManager.instance.rows; y++){
			for(int x=JewelsCardsManager.instance.columns-1; x>=0; x--){
				emptyCell = GameObject.Find(x + "" + y);
				
				if(!emptyCell.GetComponent<UISprite>().enabled){
					// The scan starts at the empty cell itself, which sets next to false before
					// the first filled cell is looked for.
					for(int xx=int.Parse(emptyCell.gameObject.name); xx>=0; xx = xx -10){
						if(xx<10){
							candidate = GameObject.Find("0" + xx);
						}else{
							candidate = GameObject.Find(xx + "");
						}
						
						if(candidate.GetComponent<UISprite>().enabled){
							TweenPosition tween = candidate.GetComponent<TweenPosition>();
							
							tween.from = candidate.transform.localPosition;
							tween.to = emptyCell.transform.localPosition;
							
							emptyCell.transform.localPosition = candidate.transform.localPosition;
							tween.ResetToBeginning();
							tween.PlayForward();
							
							string nameTmp1 = candidate.name;
							candidate.name = emptyCell.name;
							emptyCell.name = nameTmp1;
							
							next = true;
							break;
						}else{
							next = false;
						}						
					}
					// When nothing is left to move down, a new random jewel takes the empty cell's
					// name and slot.
					if(!next){
						var go = Instantiate(prefab, new Vector2(1,1), Quaternion.identity) as GameObject;
						go.GetComponent<UISprite>().spriteName = nameSprite[Random.Range(0,nameSprite.Length)];
						
						go.transform.parent = emptyCell.transform.parent;
						go.transform.localScale = Vector3.one;
						
						TweenPosition tween = go.GetComponent<TweenPosition>();
						
						tween.from = go.transform.localPosition;
						tween.to = emptyCell.transform.localPosition;
						tween.PlayForward();
						go.name = emptyCell.name;
						// Destroy waits for the frame's end; inactive now, the old cell is no longer
						// found by the name it shares with the new jewel.
						emptyCell.SetActive(false);
						Destroy(emptyCell);		
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// After the swap, second sits at x1 and first at x2. Rows and columns are checked separately.
	/// </summary>
	IEnumerator time(int x1, int x2){
		yield return new WaitForSeconds(0.3f);
		showCardsUp(x1, second, 1);
		showCardsDown(x1, second, -1);
		checkCards(second);
		
		showCardsUp(x1, second, 10);
		showCardsDown(x1, second, -10);
		checkCards(second);
		
		// When both sprites are equal, this check is skipped.
		if(first.GetComponent<UISprite>().spriteName != second.GetComponent<UISprite>().spriteName){
			// The second's runs may have made first fall, so its number is read from its name again.
			x2 = int.Parse(first.name);
			showCardsUp(x2, first, 1);
			showCardsDown(x2, first, -1);
			checkCards(first);
			
			showCardsUp(x2, first, 10);
			showCardsDown(x2, first, -10);
			checkCards(first);
		}
		_camera.enabled = true;
	}



}
