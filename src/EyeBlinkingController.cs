using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks a pony's eye: every eyeTimer seconds the eye material shows closedEye, tinted with the
/// fur colour as an eyelid, for blinkTimer seconds, then blinks once more after secondBlinkDelay.
/// </summary>
public class EyeBlinkingController : MonoBehaviour {

	public Material eyeMaterial;
	public Texture2D normalEye;
	public Texture2D closedEye;
	public Color closedEyeColor;
	public float eyeTimer;
	public float blinkTimer;
	public float secondBlinkDelay;
	
	private Color openEyeColor;
	
	public void StartBlinking () {
		openEyeColor = eyeMaterial.color;
		StartCoroutine(Blink());
	}
	
	private IEnumerator Blink () {
		while (true) {
			yield return new WaitForSeconds(eyeTimer);
			yield return StartCoroutine(CloseAndOpen());
			yield return new WaitForSeconds(secondBlinkDelay);
			yield return StartCoroutine(CloseAndOpen());
		}
	}
	
	private IEnumerator CloseAndOpen () {
		eyeMaterial.mainTexture = closedEye;
		eyeMaterial.color = closedEyeColor;
		yield return new WaitForSeconds(blinkTimer);
		eyeMaterial.mainTexture = normalEye;
		eyeMaterial.color = openEyeColor;
	}
}
