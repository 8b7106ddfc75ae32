/*
 * Flickers a UI Image forever: bursts of quick fades to half opacity and back, each followed by a
 * 5 to 14 second pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class StreetlLightFlicker : MonoBehaviour {
	Image light;
	/// <summary>
	/// Left at 0, so fades last 0 to 0.1 seconds.
	/// </summary>
	float minFlickerSpeed;
	float maxFlickerSpeed = 0.1f;

	// Use this for initialization
	void Start () {
		light = GetComponent<Image> ();

		StartCoroutine (Flicker_E ());
	}
	IEnumerator Flicker_E()
	{
		while (true) {
			// The bound is redrawn from 2 to 4 at each check, so burst length varies.
			for(int i=0;i<Random.Range(2,5);i++)
			{
				float time = Random.Range (minFlickerSpeed, maxFlickerSpeed);
				light.CrossFadeAlpha (0.5F, time, false);
				yield return new WaitForSeconds (time);

				float time2 = Random.Range (minFlickerSpeed, maxFlickerSpeed);
				light.CrossFadeAlpha (1f, time2, false);
				yield return new WaitForSeconds (time2);
			}

			yield return new WaitForSeconds (Random.Range (5,15));
		}
	}
	/// <summary>
	/// Integer draws give fades of 1 or 2 seconds, fading fully out.
	/// </summary>
	IEnumerator Flicker_E2()
	{
		while (true) {
			for(int i=0;i<Random.Range(2,5);i++)
			{

				float time = Random.Range (1,3);
				light.CrossFadeAlpha (0f, time , false);
				yield return new WaitForSeconds (time);

				float time2 =Random.Range (1,3);
				light.CrossFadeAlpha (1f, time2, false);
				yield return new WaitForSeconds (time2);
			}

			yield return new WaitForSeconds (Random.Range (5,15));
		}
	}
}
