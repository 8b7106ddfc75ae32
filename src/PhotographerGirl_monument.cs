/*
 * Shows the flash Image for 0.3 seconds whenever CameraFlash is called; overlapping calls each
 * hide it when their own timer ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PhotographerGirl_monument : MonoBehaviour {

	public Image FlashImg;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void CameraFlash()
	{
		StartCoroutine (IE_CameraFlash ());
	}

	IEnumerator IE_CameraFlash()
	{
		FlashImg.enabled = true;
		yield return new WaitForSeconds (0.3f);
		FlashImg.enabled = false;
	}
}
