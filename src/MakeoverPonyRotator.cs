/*
 * Spins the makeover pony about its vertical axis: on desktop by mouse drag, with coasting after
 * release, and on phones by one-finger slides. Each frame Update hit-tests against objects tagged
 * "Player", swaps the cursor textures and rotates MakeoverStudioManager.instance.pony.
 */
using UnityEngine;

public class MakeoverPonyRotator : MonoBehaviour
{

  public static MakeoverPonyRotator instance;

  /// <summary>
  /// Index 1 is shown while dragging, index 0 over the pony otherwise and index 2 elsewhere, so the
  /// desktop path needs all three.
  /// </summary>
  public Texture2D[] cursors;
  bool ponyDragged;
  private float speed = 5f;
  /// <summary>
  /// Share of coasting speed left after one second: userSpeed is multiplied by friction to the
  /// power deltaTime, so 5 falls to 0.5 after half a second at any frame rate.
  /// </summary>
  private float friction = 0.01f;
  private float userSpeed; // set this on mouse events
  private Vector3 direction;

  public float mobileRotateSpeed = 3f;

  void Awake()
  {
    instance = this;
  }

  void Start()
  {
  }

  void Update()
  {
    if (!PWUtilities.IsMobile())
    {
      if (Input.GetMouseButtonDown(0))
      {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000f))
        {
          if (hit.transform.tag == "Player")
          {
            ponyDragged = true;
            Cursor.SetCursor(cursors[1], new Vector2(15, 15), CursorMode.Auto);
          }
        }
      }

      if (ponyDragged && MakeoverStudioManager.instance.pony)
      {
        // A Mouse X of 2 at speed 5 turns the pony -10 degrees about Y, and direction is kept for
        // coasting.
        direction = Vector3.down * Input.GetAxis("Mouse X");
        MakeoverStudioManager.instance.pony.transform.Rotate(direction * speed);
        userSpeed = speed;
      }

      if (Input.GetMouseButtonUp(0) && ponyDragged)
      {
        Cursor.SetCursor(cursors[0], new Vector2(15, 15), CursorMode.Auto);
        ponyDragged = false;
      }

      // Also runs in the release frame, because ponyDragged was cleared just above.
      if (!ponyDragged && MakeoverStudioManager.instance.pony)
      {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        MakeoverStudioManager.instance.pony.transform.Rotate(direction * userSpeed);
        userSpeed *= Mathf.Pow(friction, Time.deltaTime);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000f) && hit.transform.tag == "Player")
          Cursor.SetCursor(cursors[0], new Vector2(15, 15), CursorMode.Auto);
        else
          Cursor.SetCursor(cursors[2], new Vector2(1, 1), CursorMode.Auto);
      }
    }
    else
    {
      if (Input.touches.Length == 1)
      {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Drag state is recomputed every frame from Input.mousePosition, so sliding off the pony
        // stops the turn.
        if (Physics.Raycast(ray, out hit, 1000f) && hit.transform.tag == "Player")
          ponyDragged = true;
        else
          ponyDragged = false;

        if (ponyDragged)
        {
          if (Input.GetTouch(0).phase == TouchPhase.Moved)
          {
            // A 10-pixel slide to the right turns the pony -30 degrees at the default speed; this
            // path has no coasting.
            MakeoverStudioManager.instance.pony.transform.Rotate(0, -Input.GetTouch(0).deltaPosition.x * mobileRotateSpeed, 0);
          }
          else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
          {
            ponyDragged = false;
          }
        }
      }
    }
  }
}
