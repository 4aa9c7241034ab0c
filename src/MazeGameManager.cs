using UnityEngine;

public class MazeGameManager : MonoBehaviour
{
    public static MazeGameManager instante;
    public int money;
    public UILabel labelMoney;

    void Awake()
    {
        // Assigned in Awake so other scripts can reach it from Start.
        instante = this;
    }
	
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
