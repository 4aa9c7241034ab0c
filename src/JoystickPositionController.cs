/*
 * On screens narrower than a fixed aspect ratio, moves the joystick to other positions and re-aims
 * its slide tween. Wider screens keep the positions set in the scene.
 */
using UnityEngine;

public class JoystickPositionController : MonoBehaviour
{
		public Vector3 position4by3From;
		public Vector3 position4by3To;
		TweenPosition tp;
		bool otherRes;
		float aspectValue = 1.4f;

		void Awake()
		{
				// Awake fetches the tween so that Start can change its endpoints.
				tp = GetComponent<TweenPosition>();
		}

		// Use this for initialization
		void Start()
		{
				// Multiplying by 1.0f forces float division; with int division, 1024/768 would
				// give 1 instead of 1.333.
				float aspect = 1.0f * Screen.width / Screen.height;
				// 4:3 gives 1.333 and is below 1.4, so it takes the other positions. 16:9 gives
				// 1.778 and keeps the defaults.
				if(aspect < aspectValue)
				{
						otherRes = true;
				}

				if(otherRes)
				{
						transform.localPosition = position4by3From;
						tp.from = position4by3From;
						tp.to = position4by3To;
				}
		}

		// Update is called once per frame
		void Update()
		{

		}
}
