using UnityEngine;

public class MazeGameManager : MonoBehaviour
{
    public static MazeGameManager instance;
    public int money;
    public UILabel labelMoney;

    void Awake()
    {
        // Assigned in Awake so other scripts can reach it from Start.
        instance = this;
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
