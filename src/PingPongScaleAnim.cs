/*
 * After a 0.5 s delay, repeatedly pulses the object's scale to InitialScale, then FinalScale, then
 * back, each a 0.15 s tween. Each step starts 0.13 s after the last, and the pulse rests 2 s
 * before repeating. isAnim is never set in this class, so the loop runs until the object is
 * disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PingPongScaleAnim : MonoBehaviour
{
    bool isAnim;
    public Vector3 InitialScale, FinalScale;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PopAnimE());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator PopAnimE() {
        yield return new WaitForSeconds(0.5f);
        while (!isAnim) {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", InitialScale, "time", .15f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));

            // The next tween starts 0.02 s before this one would finish.
            yield return new WaitForSeconds(.13f);

            iTween.ScaleTo(gameObject, iTween.Hash("scale", FinalScale, "time", .15f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
            yield return new WaitForSeconds(.13f);
            iTween.ScaleTo(gameObject, iTween.Hash("scale", InitialScale, "time", .15f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true)); ;
            yield return new WaitForSeconds(2f);
        }
    }
}
