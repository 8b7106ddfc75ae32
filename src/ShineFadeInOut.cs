/*
 * Hides every shine image instantly on Start, then lights them one at a time in a loop. Each fades
 * in over 1 s and starts fading out after 0.8 s, the next begins 0.8 s later, and there is a 1 s
 * pause after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShineFadeInOut : MonoBehaviour
{
    public Image[] shineImgs;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < shineImgs.Length; i++)
        {
            shineImgs[i].CrossFadeAlpha(0, 0, true);
        }
        StartCoroutine(IE_StartShineAnim());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator IE_StartShineAnim()
    {
        while(true)
        {
            for (int i = 0; i < shineImgs.Length; i++)
            {
                shineImgs[i].CrossFadeAlpha(1, 1, true);
                yield return new WaitForSeconds(0.8f);
                shineImgs[i].CrossFadeAlpha(0, 1, true);
                yield return new WaitForSeconds(0.8f);
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
