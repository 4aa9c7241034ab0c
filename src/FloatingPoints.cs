using UnityEngine;

/// <summary>
/// A coin label made under the HUD for a build or a removal: SpawnPoints shows "+n" or "-n" over
/// the item on screen; the label then rises for a second and is removed.
/// </summary>
public class FloatingPoints : MonoBehaviour {

	float lifeTime = 1f;
	// Pixels a second.
	float riseSpeed = 50f;
	
	float timeLeft;
	
	public void SpawnPoints (GameObject target, int amount, bool add) {
		GetComponent<UILabel>().text = (add ? "+" : "-") + amount;
		// From the item's place on screen to the same place on the HUD.
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(target.transform.position);
		transform.position = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(viewportPos.x, viewportPos.y, 0));
		timeLeft = lifeTime;
	}
	
	void Update () {
		transform.localPosition += new Vector3(0, riseSpeed * Time.deltaTime, 0);
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			Destroy(gameObject);
		}
	}
}
