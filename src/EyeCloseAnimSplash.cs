/*
 * Plays a sprite-flipbook blink on a UI Image: Start schedules eyeCloseAnimation after 0.5 s and
 * then every delay seconds, and each call starts EyesAnim, which steps through eyeCloseSpr and
 * hides the image when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EyeCloseAnimSplash : MonoBehaviour
{
    public static bool StopAnim;
    Image eyeCloseImg;
    public Sprite[] eyeCloseSpr;
    public float delay;
    void Start()
    {
        Debug.Log("Start 1");
        eyeCloseImg = GetComponent<Image>();
        Time.timeScale = 1;
        InvokeRepeating("eyeCloseAnimation", 0.5f,delay);
    }

    public void eyeCloseAnimation()
    {
        Debug.Log("Start 2");
        StartCoroutine("EyesAnim");
    }
    IEnumerator EyesAnim()
    {
        Debug.Log("Start 3");
        for (int i = 0; i < eyeCloseSpr.Length; i++)
        {
            Debug.Log("Start 4");
            eyeCloseImg.sprite = eyeCloseSpr[i];
            eyeCloseImg.enabled = true;
            // Each frame holds for 0.08 s, so one run lasts eyeCloseSpr.Length × 0.08 s; for
            // example, 5 sprites take 0.4 s.
            yield return new WaitForSeconds(.08f);
        }
        eyeCloseImg.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
