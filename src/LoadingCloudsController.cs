using UnityEngine;

public class LoadingCloudsController : MonoBehaviour
{
		public TweenPosition[] cloudsTP;

		// Use this for initialization
		void Start()
		{

		}
		
		// Update is called once per frame
		void Update()
		{
		
		}

		public void StartClouds()
		{
				for(int i = 0; i < cloudsTP.Length; i++)
				{
						// Rewinding first makes each cloud tween replay from its start on every
						// call instead of resuming.
						cloudsTP[i].ResetToBeginning();
						cloudsTP[i].PlayForward();
				}
		}

		public void StopClouds()
		{
				for(int i = 0; i < cloudsTP.Length; i++)
				{
						cloudsTP[i].enabled = false;
				}
		}
}
