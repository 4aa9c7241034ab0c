// Stand-in for RTSCamera (the strategy-style camera used in build mode): the instance the scripts
// reach through RTSCamera.Instance and its rotating/moving state.
using UnityEngine;

public class RTSCamera : MonoBehaviour
{
	public static RTSCamera Instance;

	public bool rotating;
	public bool moving;

	void Awake()
	{
		Instance = this;
	}
}
