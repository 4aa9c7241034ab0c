/*
 * Holds two inspector values, actionDist and actionType, and does nothing else.
 */
using UnityEngine;

public class ActionObjectController : MonoBehaviour {
	public float actionDist;
	public PWGlobal.ActionType actionType;

	void Start () {
	
	}

	void Update () {
	
	}
}
