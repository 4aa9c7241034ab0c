/*
 * Turns a 2D character to face its one-axis move direction, reports the axis size to the Animator
 * as "speed", and sets rigidbody velocity from input times maxSpeed.
 */
using UnityEngine;

public class MazeCharacter2D : MonoBehaviour {
		[SerializeField] private float maxSpeed = 10f; 
		[Range(0, 1)] [SerializeField] private LayerMask whatIsGround;
		bool grounded = true;
		Animator anim;
	
		void Awake() {
				anim = GetComponent<Animator> ();
		}
	
		void FixedUpdate() {
		}
	
		public void Move(float moveH, float moveV) {
			if (grounded) {
				float speed = 0f;
				// Only input along a single axis turns the sprite; if both axes are nonzero,
				// rotation is kept and speed stays 0.
				if (moveV!=0|| moveH!=0) {
					if (moveV>0 && moveH==0) {
						transform.localEulerAngles = Vector3.zero;
						speed = moveV;
					} else if (moveV<0 && moveH==0) {
						transform.localEulerAngles = new Vector3(0f,0f,180f);
						speed = moveV;
					} else if (moveV==0 && moveH>0) {
						transform.localEulerAngles = new Vector3(0f,0f,-90f);
						speed = moveH;
					} else if (moveV==0 && moveH<0) {
						transform.localEulerAngles = new Vector3(0f,0f,90f);
						speed = moveH;
					}
				}
				anim.SetFloat ("speed", Mathf.Abs(speed) );
				// With maxSpeed 10, input (1,0) gives velocity (10,0), and (0,0) stops the body.
				rigidbody2D.velocity = new Vector2 (moveH*maxSpeed, moveV*maxSpeed);
			}
		}
}
