/*
 * Repeatedly slides the cloud group left and fades its child Images out, restoring position and
 * opacity at the start of each pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Clouds : MonoBehaviour 
{
	Transform cloudParent;

	Vector3 startPos;
	// Use this for initialization
	void Start () 
	{
		cloudParent = transform;
		startPos = gameObject.transform.localPosition;

		// The first pass starts after 10s, then one every 30s; the 25s move and the 23s wait plus
		// 2s fade both end 5s before the next reset.
		InvokeRepeating("CloudAnimation",10,30);
	
	}

	public void CloudAnimation()
	{

		gameObject.transform.localPosition = startPos;

		foreach (Transform tr in cloudParent) {
			tr.GetComponent<Image> ().CrossFadeAlpha (1.0f, 0.0f, false);
		}
		StartCoroutine (CloudAnimation_E ());

	}

	IEnumerator CloudAnimation_E()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(-1000f,-264,0),"time",25,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (23f);

		foreach (Transform tr in cloudParent) {
			tr.GetComponent<Image> ().CrossFadeAlpha (0.0f, 2.0f, false);
		}
	}
}
