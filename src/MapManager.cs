/*
 * Shows a minimap for the current location: Start picks the map texture and content by scene,
 * Update moves a marker to follow the pony's x and z position, and ToggleMap with
 * TweenScaleFinished opens and closes the panel through a TweenScale.
 */
using UnityEngine;

public class MapManager : MonoBehaviour 
{
	public static MapManager instance;
	
	public bool map = false;
	
	public float mapSize 		= 400;
	public float worldSize  	= 50;
	
	public UIPanel panel;
	public GameObject pony;
	public GameObject mapPoint;
	public UITexture currentMap;
	public Texture2D[] maps;
	public GameObject[] mapsContent;
	private float multiplier;
	
	private float posX;
	private float posY;
	
	private TweenScale ts;
	private bool tween = false;
	
	void Awake() 
	{
		instance = this;
		map = false;
		ts = panel.gameObject.GetComponent<TweenScale>();
	}
	
	void Start () 
	{
		// Scales world units to map units; with the defaults, 400 / 50 = 8.
		multiplier = mapSize / worldSize;
		
		if(Application.loadedLevelName == PWGlobal.Location["CITY"])
		{
			currentMap.mainTexture = maps[0];
			mapsContent[0].SetActive(true);
		}
		else if(Application.loadedLevelName == PWGlobal.Location["PARK"])
		{
			currentMap.mainTexture = maps[1];
			mapsContent[1].SetActive(true);
		}
		else if(Application.loadedLevelName == PWGlobal.Location["EC"])
		{
			currentMap.mainTexture = maps[2];
			mapsContent[2].SetActive(true);
		}
		else if(Application.loadedLevelName == PWGlobal.Location["PONDS"])
		{
			currentMap.mainTexture = maps[3];
			mapsContent[3].SetActive(true);
		}
		else if(Application.loadedLevelName == PWGlobal.Location["FOREST"])
		{
			currentMap.mainTexture = maps[4];
			mapsContent[4].SetActive(true);
		}
	}
	
	void Update () 
	{
		//if the pony exists in the scene make it appear in the map
		if(!pony)
		{
			return;
		}
		
		posX = pony.transform.position.x * multiplier;
		posY = pony.transform.position.z * multiplier;
		
		// With the default multiplier, pony x = 10 gives posX = 80 and a marker x of 40 after
		// halving.
		mapPoint.transform.localPosition = new Vector2(posX / 2, posY / 2);
	}
	
	public void ToggleMap()
	{
		//if its not playing a tween already (double click kind of thing)
		if(!tween)
		{
			ts.Toggle();
			tween = true;
		}
		
	}
	
	public void TweenScaleFinished()
	{
		// Flips on each finished tween, so it tracks whether the panel ended open or closed.
		map = !map;
		tween = false; //tween has finished!
		
		if(map)
		{
			InterfaceManager.instance.EndTransition();
		}
		else
		{
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}
}
