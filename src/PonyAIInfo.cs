/*
 * Holds a pony's floating name label: Start turns it toward the main camera, and SetText shows the
 * localized name, white for sex 0 and black otherwise.
 */
using UnityEngine;

public class PonyAIInfo : MonoBehaviour {

  public LookAtTarget nameLookAt;
  public TextMesh text;
  public int indexInArray;
	
  void Start() {
    nameLookAt.target = Camera.main.transform;
  }

  void Update() {

  }

  public void SetText(string name, int sex) {
    text.text = Localization.Get(name);
    if(sex == 0) {
      text.color = Color.white;
    }
    else {
      text.color = Color.black;
    }
  }
}
