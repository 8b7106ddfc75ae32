/*
 * Slides popups in from the side and shrinks them away using iTween, with a sound for each step.
 * PopUpMoveIn records the popup's scale and vertical position in shared fields. PopUpScaleOut
 * later reads them to return the popup to its parked, full-size state, so each scale-out restores
 * whatever the latest move-in recorded. The SPR pair does the same for sprite popups with a
 * SpriteRenderer backdrop. The Z and Y keys trigger the two animations on the level popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupAnimation : Singleton<PopupAnimation>
{
    private Vector3 popUpLocalScale;
    /// <summary>
    /// Off-screen local x where popups are parked and from which they slide in.
    /// </summary>
    public float startPosX = -1337f;
    private float localPosY;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Z))
        {
            PopUpMoveIn(SelectionManager.Instance.LevelPopup.transform.GetChild(0).gameObject);
        }

        if (Input.GetKeyUp(KeyCode.Y))
        {
            StartCoroutine(PopUpScaleOut(SelectionManager.Instance.LevelPopup.transform.GetChild(0).gameObject));
        }

    }
    /// <summary>
    /// Parks the popup at startPosX, shows the Image on its parent as a backdrop, then tweens the
    /// popup to local x 0 over half a second. ignoretimescale keeps the slide running while
    /// Time.timeScale is 0. Popups tagged targetPop always land at local y 38 instead of their
    /// current height.
    /// </summary>
    public void PopUpMoveIn(GameObject popup)
    {
        Debug.Log("Time Scale ::: " + Time.timeScale);
        Debug.Log(popup.name);
        SoundController.Instance.TapSound();
        SoundController.Instance.PopupMoveIn();
        Debug.Log(popup.name);
        popUpLocalScale = popup.transform.localScale;
        if (popup.tag == "targetPop")
        {
            localPosY = 38f;
        }
        else
        {
            localPosY = popup.transform.localPosition.y;
        }
        popup.transform.localPosition = new Vector3(startPosX, localPosY);
        popup.transform.parent.GetComponent<Image>().enabled = true;

        iTween.MoveTo(popup, iTween.Hash(
        "position", new Vector3(0, localPosY),
        "time", 0.5f,
        "easetype", iTween.EaseType.easeInOutBack,
        "islocal", true,
        "ignoretimescale", true));

        Debug.Log(popup.name);
    }

    public void PopUpMoveInSPR(GameObject popup, GameObject popupTransparentImg)
    {
        Debug.Log(popup.name);
        SoundController.Instance.TapSound();
        SoundController.Instance.PopupMoveIn();
        Debug.Log(popup.name);
        popUpLocalScale = popup.transform.localScale;
        localPosY = popup.transform.localPosition.y;
        popup.transform.localPosition = new Vector3(-15f, popup.transform.localPosition.y);
        popupTransparentImg.GetComponent<SpriteRenderer>().enabled = true;
        Debug.Log("Transparent Img Enabled");
        iTween.MoveTo(popup, iTween.Hash(
        "position", new Vector3(0, popup.transform.localPosition.y),
        "time", 0.5f,
        "easetype", iTween.EaseType.easeInOutBack,
        "islocal", true,
        "ignoretimescale", true));
    }
    /// <summary>
    /// Other scripts start this coroutine by its name, so renaming it breaks those calls. The
    /// shrink starts after 0.25 s and lasts 0.5 s, ending at 0.75 s. The coroutine waits 0.9 s in
    /// total before resetting position and scale, so the reset never cuts the tween short.
    /// </summary>
    IEnumerator PopUpScaleOut(GameObject popup)
    {
        SoundController.Instance.TapSound();
        Debug.Log("Popup :" + popup.name);
        iTween.ScaleTo(popup, iTween.Hash(
        "scale", Vector3.zero,
        "time", 0.5f,
        "easetype", iTween.EaseType.easeInBack,
        "islocal", true,
        "delay", 0.25f,
        "ignoretimescale", true));

        Debug.Log("123" + Time.timeScale);
        yield return new WaitForSeconds(0.25f);
        SoundController.Instance.PopupMoveIn();
        yield return new WaitForSeconds(0.65f);

        Debug.Log("123123" + Time.timeScale);

        popup.transform.localPosition = new Vector3(startPosX, localPosY);
        popup.transform.localScale = popUpLocalScale;
        popup.transform.parent.GetComponent<Image>().enabled = false;

        // Removes any iTween component still attached so the next move-in starts without a
        // leftover tween.
        if (iTween.Count(popup) > 0)
        {
            Destroy(popup.GetComponent<iTween>());
        }

        // Closing the purchase panel makes its OK button clickable again.
        if (popup.tag == "InAppPanel")
        {
            if (Singleton<SelectionManager>.Instance != null)
            {
                Singleton<SelectionManager>.Instance.purchaseOkBtn.interactable = true;
            }
        }
    }

    IEnumerator PopUpScaleOutSPR(GameObject popup, GameObject popUpTransparentImg)
    {
        SoundController.Instance.TapSound();
        Debug.Log("Popup :" + popup.name);
        iTween.ScaleTo(popup, iTween.Hash(
        "scale", Vector3.zero,
        "time", 0.5f,
        "easetype", iTween.EaseType.easeInBack,
        "islocal", true,
        "delay", 0.25f,
        "ignoretimescale", true));

        Debug.Log("123" + Time.timeScale);
        yield return new WaitForSeconds(0.25f);
        SoundController.Instance.PopupMoveIn();
        yield return new WaitForSeconds(0.65f);

        popup.transform.localPosition = new Vector3(-15f, localPosY);
        popup.transform.localScale = popUpLocalScale;
        popUpTransparentImg.GetComponent<SpriteRenderer>().enabled = false;

        if (iTween.Count(popup) > 0)
        {
            Destroy(popup.GetComponent<iTween>());
        }
    }
}
