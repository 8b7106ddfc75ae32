/*
 * Every 7s, flips the object horizontally, snaps it to local origin and tweens it over 4s to a
 * fixed point.
 */
using UnityEngine;
using System.Collections;

public class MoveCycle_back : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		InvokeRepeating ("MoveCycler", 1f, 7f);
	}

	public void MoveCycler()
	{
		// The negative x scale mirrors the sprite.
		gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
		gameObject.transform.localPosition = Vector3.zero;
		StartCoroutine (MoveCycler_E ());
	}
	IEnumerator MoveCycler_E()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(-435,289,0),"time",4f,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);
	}
}
