/*
 * Loops a four-leg helicopter flight path with iTween, resetting to the saved start position
 * before each run.
 */
using UnityEngine;
using System.Collections;

public class Helicopter : MonoBehaviour {

	Vector3 startPos;
	// Use this for initialization
	void Start () 
	{
		startPos = gameObject.transform.localPosition;
		InvokeRepeating ("HelicopterAnimation", 2f, 40f);
	
	}

	void HelicopterAnimation()
	{
		StartCoroutine (HelicoperAnimation_E ());
	}

	IEnumerator HelicoperAnimation_E()
	{
		gameObject.transform.localPosition = startPos; 
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3 (1104f,-269,0), "time",10,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (13f);
		// Eases out over 3s, then waits 7s before the next leg.
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3 (1111,-294,0), "time",3,"islocal",true,"easetype", iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds (10f);
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3 (1111,-269,0),"time",2,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);
		// The legs start at 0s, 13s, 23s and 26s, so this 6s leg ends at 32s, 8s before the next
		// reset.
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3 (317,-697,0),"time",6,"islocal",true,"easetype", iTween.EaseType.linear));
	}
}
