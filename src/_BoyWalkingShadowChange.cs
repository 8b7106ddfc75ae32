/*
 * Walks a character's parent object around a loop forever, starting from Start. Each pass triggers
 * walkingBack and tweens to one point over 10 s. After 9.5 s it triggers walkingFront and tweens
 * to a second point, and after another 9.5 s it snaps to a start position. The boy route also
 * changes the parent's sibling index, which changes its draw order among siblings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _BoyWalkingShadowChange : MonoBehaviour
{
	public bool isBoy;
	// Use this for initialization
	void Start ()
	{
		ChangeShadowToBack ();
	}

	public void ChangeShadowToBack ()
	{
		
		if (isBoy) 
		{
			StartCoroutine (IE_MoveBoy ());

		} 
		else 
		{
			StartCoroutine (IE_MoveMan ());
		}
	}

	IEnumerator IE_MoveBoy ()
	{
		while (true) {
			gameObject.transform.parent.gameObject.transform.SetSiblingIndex (3);
			GetComponent<Animator> ().SetTrigger ("walkingBack");
			// The tweens ignore Time.timeScale, but WaitForSeconds follows it, so the 9.5 s waits
			// are measured in scaled time.
			iTween.MoveTo (gameObject.transform.parent.gameObject, iTween.Hash ("position", new Vector3 (-834, 101, 0), "time", 10, "easetype", iTween.EaseType.linear, "islocal", true,  "ignoretimescale", true));

			yield return new WaitForSeconds(9.5f);

			gameObject.transform.parent.gameObject.transform.SetSiblingIndex (1);
			GetComponent<Animator> ().SetTrigger ("walkingFront");
			iTween.MoveTo (gameObject.transform.parent.gameObject, iTween.Hash ("position", new Vector3 (-340, 555, 0), "time", 10, "easetype", iTween.EaseType.linear, "islocal", true,  "ignoretimescale", true));

			yield return new WaitForSeconds(9.5f);

			gameObject.transform.parent.gameObject.transform.localPosition = new Vector3 (-206, -309, 0);

		}
	}
	IEnumerator IE_MoveMan ()
	{
		while (true) {

			GetComponent<Animator> ().SetTrigger ("walkingBack");
			iTween.MoveTo (gameObject.transform.parent.gameObject, iTween.Hash ("position", new Vector3 (598 , -4, 0), "time", 10, "easetype", iTween.EaseType.linear, "islocal", true,  "ignoretimescale", true));

			yield return new WaitForSeconds(9.5f);

			GetComponent<Animator> ().SetTrigger ("walkingFront");
			iTween.MoveTo (gameObject.transform.parent.gameObject, iTween.Hash ("position", new Vector3 (213, 284, 0), "time", 10, "easetype", iTween.EaseType.linear, "islocal", true,  "ignoretimescale", true));

			yield return new WaitForSeconds(9.5f);

			gameObject.transform.parent.gameObject.transform.localPosition = new Vector3 (854, 141, 0);

		}
	}
}
