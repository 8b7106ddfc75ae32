/*
 * Every 6s, runs a two-leg bike move, drawn behind its siblings for the first leg and mirrored in
 * front for the second.
 */
using UnityEngine;
using System.Collections;

public class MovingBiker : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		InvokeRepeating ("MoveBike", 1f, 6);
	}

	public void MoveBike()
	{
		// UI draws earlier siblings first, so this places the bike underneath them.
		gameObject.transform.SetAsFirstSibling ();
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		StartCoroutine (MoveBike_E ());
	}
	IEnumerator MoveBike_E()
	{
		// The legs take 1.8s and 2.3s, finishing at 4.1s, before the next reset.
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(-181f,-110f,0),"time",1.8f,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1.8f);
		gameObject.transform.SetAsLastSibling ();
		gameObject.transform.localScale = new Vector3 (-1f,1,0);


		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(105f,-285f,0),"time",2.3f,"islocal",true,"easetype", iTween.EaseType.linear));
	}
}
