using UnityEngine;

/// <summary>
/// Spins the pony shown by PonyCreatorManager. On desktop the pony is dragged with the mouse and
/// keeps turning with friction after release. On mobile it follows a single finger.
/// </summary>
public class PonyRotator : MonoBehaviour 
{
    public static PonyRotator instance;

	public Texture2D[] cursors;
	
    public float mobileRotateSpeed = 3f;

    private bool ponyDragged = false;
    
    private float speed = 5f;
    private float friction = 0.01f;
    private float userSpeed;
    private Vector3 direction;

    private void Awake()
    {
        // Single static instance. The last one to run Awake replaces any earlier one.
        instance = this;
    }

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        // Desktop and mobile use separate input paths. Only the desktop path has inertia and
        // cursor changes.
        if (!PWUtilities.IsMobile())
        {
            //Nachdem der Button vom User gedrückt wurde
            if (Input.GetMouseButtonDown(0))
            {
                //Ray in die Szene werfen
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                //Wenn das Objekt getroffen wurde
                if (Physics.Raycast(ray, out hit, 1000) && hit.transform.tag == "Player")
                {
                    //Objekt ziehen ermöglichen
                    ponyDragged = true;
                    // The cursors array needs at least three textures. Index 1 is used while
                    // dragging, 0 when hovering the pony, and 2 elsewhere.
                    Cursor.SetCursor(cursors[1], new Vector2(15, 15), CursorMode.Auto);
                }
            }
            //Rotate ponyFormCreator, wenn dieser gezogen wurde
            if (ponyDragged && PonyCreatorManager.instance.pony)
            {
                // direction keeps its last value after release, so the coasting spin below keeps
                // turning the same way.
                direction = -Vector3.up * Input.GetAxis("Mouse X");
                PonyCreatorManager.instance.pony.transform.Rotate(direction * speed);
                // Copying speed here means the coasting spin starts at full drag speed once the
                // button is released.
                userSpeed = speed;
            }

            //Nachdem der Button vom User losgelassen wurde
            if (Input.GetMouseButtonUp(0))
            {
                if (ponyDragged)
                {
                    Cursor.SetCursor(cursors[0], new Vector2(15, 15), CursorMode.Auto);
                    //Kann nicht ziehen
                    ponyDragged = false;
                }
            }

            //Rotate ponyFormCreator mit Reibung weiter, nachdem der User losgelassen hat
            if (!ponyDragged && PonyCreatorManager.instance.pony)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // This runs every frame the pony is not dragged, including before any drag.
                // userSpeed starts at 0, so nothing turns then.
                PonyCreatorManager.instance.pony.transform.Rotate(direction * userSpeed);
                // This decay does not depend on frame rate. After one second the speed is
                // multiplied by friction to the power of 1, so 5 drops to 0.05.
                userSpeed *= Mathf.Pow(friction, Time.deltaTime);
                RaycastHit hit;
				// The cursor changes only while coasting or idle, to show whether the pointer is
				// over the pony.
				if (Physics.Raycast(ray, out hit, 1000) && hit.transform.tag == "Player")
                {
					Cursor.SetCursor(cursors[0], new Vector2(15, 15), CursorMode.Auto);
				}
				else
				{
					Cursor.SetCursor(cursors[2], new Vector2(1, 1), CursorMode.Auto);
				}
            }
        }
        else
        {
            // Only a single touch rotates the pony. Two or more fingers leave ponyDragged
            // unchanged.
            if (Input.touches.Length == 1)
            {
                //Ray in die Szene werfen
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                //Wenn das Objekt getroffen wurde
                if (Physics.Raycast(ray, out hit, 1000) && hit.transform.tag == "Player")
                {
                    //Objekt ziehen ermöglichen
                    ponyDragged = true;
                }
                else
                {
                    ponyDragged = false;
                }

                //Rotate ponyFormCreator, wenn dieser gezogen wurde
                if (ponyDragged)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        // The turn angle equals the horizontal pixel delta times
                        // mobileRotateSpeed. A 10 px move at 3 turns the pony 30 degrees.
                        PonyCreatorManager.instance.pony.transform.Rotate(0, -Input.GetTouch(0).deltaPosition.x * mobileRotateSpeed, 0);
                    }
                    else if (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        ponyDragged = false;
                    }
                }
            }
        }
    }
}
