/*
 * Shows the boost tutorial overlay and its fill image one second after EnableGOs is called; the
 * two coroutines run side by side, so both appear together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnableBoostTutorialSelection : MonoBehaviour
{
    public GameObject TransGO;
    public Image TransImg;
    public GameObject fillImage;

    IEnumerator IE_EnableBoostTutorialFillImg()
    {
        yield return new WaitForSeconds(1f);
        fillImage.SetActive(true);
    }

    IEnumerator IE_EnableTrans()
    {
        yield return new WaitForSeconds(1f);
        TransGO.SetActive(true);
        // Resets the overlay image to opaque white.
        TransImg.color = new Color32(255, 255, 255, 255);
    }

    public void EnableGOs()
    {
        StartCoroutine(IE_EnableTrans());
        StartCoroutine(IE_EnableBoostTutorialFillImg());
    }
}
