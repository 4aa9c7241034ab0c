/*
 * Turns the needle about the z axis to point at a position: Init or OnHoverOver sets the
 * destination rotation from the direction to that position, and Update eases the z angle toward it
 * each frame.
 */
using UnityEngine;

public class CompasNeedleController : MonoBehaviour {
	public float speed = 5;
	
	Quaternion destQ;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.rotation != destQ)
		{
			// LerpAngle takes the shorter way round, so easing from 350 to 10 degrees passes
			// through 0.
			transform.eulerAngles =  new Vector3(0f, 0f, Mathf.LerpAngle(transform.eulerAngles.z, destQ.eulerAngles.z, Time.deltaTime * speed));
		}
	}
	
	public void Init(Vector3 targetPos)
	{
		Vector3 dir = targetPos - transform.position;
		// Atan2 measures the angle from the +x axis, so a target straight above gives 90 degrees.
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		
		destQ = Quaternion.AngleAxis(angle, Vector3.forward);		
	}
	
	public void OnHoverOver()
	{
		if(UIEventTrigger.current)
		{
			Vector3 dir = UIEventTrigger.current.transform.position - transform.position;
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			
			destQ = Quaternion.AngleAxis(angle, Vector3.forward);		
		}
	}
}
