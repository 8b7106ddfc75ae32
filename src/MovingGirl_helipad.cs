/*
 * Every 6s, walks the object from local origin to one point and then, mirrored, to another, 3s per
 * leg.
 */
using UnityEngine;
using System.Collections;

public class MovingGirl_helipad : MonoBehaviour
{
	
	// Use this for initialization
	void Start () 
	{
		InvokeRepeating ("MoveGirl", 1f, 6f);
	}
	
	public void MoveGirl()
	{
		gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		gameObject.transform.localPosition = Vector3.zero;
		StartCoroutine (MoveGirl_E ());
	}
	IEnumerator MoveGirl_E()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(-153f,114f,0),"time",3f,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);
		gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
		// The two 3s legs fill the whole 6s period, so each cycle's reset arrives as this leg
		// ends.
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(28f,207f,0),"time",3f,"islocal",true,"easetype", iTween.EaseType.linear));

	}
}
