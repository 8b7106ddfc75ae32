/*
 * Animates popups in and out with iTween and plays sounds through SoundController. PopUpMoveIn
 * resets the popup, activates its parent and slides it from x -1148 to x 0. PopUpScaleOut shrinks
 * the popup to zero and hides the parent after the shrink has had time to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class _PopUpAnimationHandler : Singleton<_PopUpAnimationHandler> {

	void Start () {
		
	}
	
	public void PopUpMoveIn(GameObject popup)
	{
		SoundController.Instance.TapSound();
		SoundController.Instance.PopupMoveIn();
		Debug.Log(popup.name);
		// Scale is reset here because a scale-out leaves the popup at zero. Only x is changed, so
		// the slide is horizontal.
		popup.transform.localScale = new Vector3(1f, 1f, 1f);
		popup.transform.localPosition = new Vector3(-1148f, popup.transform.localPosition.y, 0f);
		popup.transform.parent.gameObject.SetActive(true);
		iTween.MoveTo(popup, iTween.Hash("position", new Vector3(0f, popup.transform.localPosition.y, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true, "ignoretimescale", true));

	}

	IEnumerator PopUpScaleOut(GameObject popup)
	{	
		SoundController.Instance.TapSound();
		Debug.Log("Popup :"+popup.name);
		iTween.ScaleTo(popup, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true,"delay", 0.25f));
		Debug.Log("Popup33 :"+popup.name);
		// The shrink starts after its own 0.25 s delay. The total wait of 0.9 s covers the 0.25 s
		// delay plus the 0.5 s shrink before the parent is hidden.
		yield return new WaitForSeconds(0.25f);
		Debug.Log("Popup6 :"+popup.name);
		SoundController.Instance.PopupMoveIn();
		Debug.Log("Popup9 :"+popup.name);
		yield return new WaitForSeconds(0.65f);
		popup.transform.parent.gameObject.SetActive(false);

		// Removes any iTween component still left on the popup.
		if(iTween.Count(popup) > 0)
		{
			Destroy(popup.GetComponent<iTween>());
		}
	}
}
