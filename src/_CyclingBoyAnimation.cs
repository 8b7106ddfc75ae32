/*
 * Moves the parent object in an endless two-leg loop. It triggers the front animation while
 * tweening to one local point, then the back animation while tweening to a second point. It then
 * snaps the parent to a start position and swaps the shadow sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class _CyclingBoyAnimation : MonoBehaviour {
	public Image boyShadow;
	/// <summary>
	/// Needs at least two sprites: index 0 is used on the back leg and index 1 after the reset.
	/// </summary>
	public Sprite[] shadowSPR;	
	void Start () 
	{
		StartCoroutine(IE_CyclingBoyAnim());
	}
	IEnumerator IE_CyclingBoyAnim()
	{
		while(true)
		{
			gameObject.GetComponent<Animator>().SetTrigger("cycleFront");
			// Each tween lasts 5 s but the wait is only 4.5 s, so the next leg begins before this
			// one ends. Ignoretimescale keeps the motion running while time is paused.
			iTween.MoveTo(gameObject.transform.parent.gameObject, iTween.Hash("position", new Vector3(-823.4f, -21f, 0f), "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
			yield return new WaitForSeconds(4.5f);
			gameObject.GetComponent<Animator>().SetTrigger("cycleBack");
			boyShadow.sprite = shadowSPR[0];
			iTween.MoveTo(gameObject.transform.parent.gameObject, iTween.Hash("position", new Vector3(-521f, 175f, 0f), "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
			yield return new WaitForSeconds(4.5f);
			gameObject.transform.parent.gameObject.transform.localPosition = new Vector3(-1155f, 203f);
			boyShadow.sprite = shadowSPR[1];
		}
	}
}
