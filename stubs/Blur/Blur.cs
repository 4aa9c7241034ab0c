// Stand-in for Blur (the standard-assets image effect on the camera): the scripts only switch it
// on and off through enabled.
using UnityEngine;

public class Blur : MonoBehaviour
{
}
