/*
 * Cycles three Images every 8s: red for 5s, yellow for 0.7s, then green until the next cycle
 * begins about 2.3s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TrafficLight : MonoBehaviour {

	public Image red;
	public Image yellow;
	public Image green;
	// Use this for initialization
	void Start () {

		InvokeRepeating ("LightAnimation", 1f, 8f);
	}

	void LightAnimation()
	{
		StartCoroutine (LightAniamtion_E ());
	}
	IEnumerator LightAniamtion_E()
	{
		// Green is cleared first because it stays on from the previous cycle.
		green.enabled = false;
		red.enabled = true;
		yield return new WaitForSeconds (5f);
		red.enabled = false;
		yellow.enabled = true;
		yield return new WaitForSeconds (0.7f);
		yellow.enabled = false;

		green.enabled = true;
	}
}
