/*
 * Plays a combo popup once, starting in Start. It scales up over 0.5 s, rises to local y 24 over 1
 * s, starts fading its text 0.7 s later, and deactivates the text's parent 0.6 s after that, 1.8 s
 * from the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _ComboAnimationController : MonoBehaviour
{
    public Text comboTxt;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(IE_ComboTxtAnim());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator IE_ComboTxtAnim()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5, "easetype", iTween.EaseType.easeInBack, "islocal", true));

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, 24, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));

        yield return new WaitForSeconds(0.7f);

        comboTxt.CrossFadeAlpha(0, 1, false);

        yield return new WaitForSeconds(0.6f);

        comboTxt.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
