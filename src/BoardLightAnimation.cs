/*
 * Blinks a UI Image on a fixed cycle, swapping in an optional white Image while it is hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class BoardLightAnimation : MonoBehaviour {
	Image light;
	public Image whiteLight;
	public float RepeatRate;
	public float delay;
	// Use this for initialization
	void Start () {
		light = GetComponent<Image> ();
		// The period is twice RepeatRate: off for RepeatRate, then on until the next call.
		InvokeRepeating ("LightAnimation", delay, RepeatRate*2);
	}

	public void LightAnimation()
	{
		if(gameObject.activeInHierarchy)
		StartCoroutine (LightAnimation_E ());
	}
	IEnumerator LightAnimation_E()
	{
		light.enabled = false;
		if (whiteLight != null) {
			whiteLight.enabled = true;
		}
		yield return new WaitForSeconds (RepeatRate);
		light.enabled = true;
		if (whiteLight != null) {
			whiteLight.enabled = false;
		}
	}
}
