using UnityEngine;
 
[RequireComponent(typeof(MazeCharacter2D))]
public class Maze2DUserControl : MonoBehaviour {
		public MazeCharacter2D character;
		private float h, v;
		private bool keyDown;
		public bool button = true;
	
		void Awake() {
				character = GetComponent<MazeCharacter2D> ();
		}
	
		void FixedUpdate () {
			// Checked in order left, right, up, down each step, so only one axis is ever nonzero
			// and a held key keeps moving.
			h = 0;
			v = 0;
			if (Input.GetKey (KeyCode.LeftArrow)) {
				h = -1;
				keyDown = true;
			} else if (Input.GetKey (KeyCode.RightArrow)) {
				h = 1;
				keyDown = true;
			} else if (Input.GetKey (KeyCode.UpArrow)) {
				v = 1;
				keyDown = true;
			} else if (Input.GetKey (KeyCode.DownArrow)) {
				v = -1;
				keyDown = true;
			}else {
				h = 0;
				v = 0;
				keyDown = false;
			}
			if (MinigameTimeManager.instance.pause == false && MinigameManager.instance.isGameOver == false) {
				character.Move (h,v);
			} else {
				character.Move (0,0);
			}
		}

}
