/*
 * Destroys its own GameObject as soon as the object awakes.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour
{
  void Awake()
  {
    Destroy(gameObject);
  }
}
