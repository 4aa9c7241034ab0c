using UnityEngine;

public class MoneyLabel : MonoBehaviour
{
    private UILabel  label;
    void Awake()
    {
        // Needs a UILabel on the same GameObject, or Update will fail.
        label = GetComponent<UILabel>();
    }

    // Use this for initialization
    void Start()
    {
       
	}
	
	// Update is called once per frame
	void Update()
    {
	    if(DataManager.instance.gc != null)
        {
            // Rewritten every frame, so balance changes show without any event; empty
            // concatenation turns the number into text.
            label.text = DataManager.instance.gc.info.money + "";
        }
	}
}
