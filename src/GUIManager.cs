/*
 * Each frame, casts a ray from the GUICamera-tagged camera through the mouse position against two
 * layers and stores the result in guiHit, while IsHittingGUI runs the same test on demand; without
 * such a camera both stay false.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour 
{
	public static GUIManager instance;
	
	public bool guiHit;
	
	private int guiLayerMask;
	
	private Camera guiCamera;
	
	void Awake () 
	{
		instance = this;
		
		// Bits for layers 8 and 11 don't overlap, so the sum equals a bitwise OR: 256 + 2048 =
		// 2304.
		guiLayerMask = (1 << 8) + (1 << 11);
		
		GameObject guiCameraGameObject = GameObject.FindGameObjectWithTag("GUICamera");
		if(guiCameraGameObject){
			guiCamera = guiCameraGameObject.GetComponent<Camera>();
		}
	}
	
	void Start () 
	{
		
	}
	
	void Update ()
	{
		if(guiCamera != null){
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, guiLayerMask)) {
				guiHit = true;
			} 
			else {
				guiHit = false;
			} 
		}
	}
	
	public bool IsHittingGUI(){
		bool hit = false;
		if(guiCamera != null){
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitinfo;
			
			if (Physics.Raycast(ray, out hitinfo, Mathf.Infinity, guiLayerMask)) {
				hit = true;
			} else {
				hit = false;
			}
		}
		return hit;
	}
}
