/*
 * Makes three star objects hop in turn forever, starting from Start. Each cycle waits a random
 * whole 1 to 5 seconds, since the integer Range excludes 6. Then, for each star in order, it moves
 * that star to a raised local position in 0.08 seconds and, 0.1 seconds later, to a lower one. The
 * next star starts 0.3 seconds after that. After the random wait, a full cycle of hops takes about
 * 0.98 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarsAnimation : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    // Use this for initialization
    void Start ()
    {
        StarsAnim();
    }

    // Update is called once per frame
    void Update ()
    {
    }

    public void StarsAnim()
    {
        StartCoroutine(IE_StarsAnim());
    }

    IEnumerator IE_StarsAnim()
    {
        while (true)
        {
            int random = Random.Range(1, 6);
            
            yield return new WaitForSeconds(random);
            // The tweens ignore time scale, but the WaitForSeconds pauses between them use scaled
            // time.
            iTween.MoveTo(star1, iTween.Hash(
                            "position", new Vector3(-42.2f, 20.7f, 0),
                            "time", 0.08f,
                            "easetype", iTween.EaseType.linear,
                            "islocal", true,
                            "ignoretimescale", true));
            yield return new WaitForSeconds(0.1f);
            iTween.MoveTo(star1, iTween.Hash(
                            "position", new Vector3(-42.2f, 1.6f, 0),
                            "time", 0.08f,
                            "easetype", iTween.EaseType.linear,
                            "islocal", true,
                            "ignoretimescale", true));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(star2, iTween.Hash(
                            "position", new Vector3(4.1f, 30.4f, 0),
                            "time", 0.08f,
                            "easetype", iTween.EaseType.linear,
                            "islocal", true,
                            "ignoretimescale", true));
            yield return new WaitForSeconds(0.1f);            
            iTween.MoveTo(star2, iTween.Hash(
                            "position", new Vector3(4.1f, 9.5f, 0),
                            "time", 0.08f,
                            "easetype", iTween.EaseType.linear,
                            "islocal", true,
                            "ignoretimescale", true));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(star3, iTween.Hash(
                            "position", new Vector3(52.2f, 24.4f, 0),
                            "time", 0.08f,
                            "easetype", iTween.EaseType.linear,
                            "islocal", true,
                            "ignoretimescale", true));
            yield return new WaitForSeconds(0.1f);            
            // This last move lands star3 at a slightly different x than its raised position,
            // unlike the other two stars, which keep their x.
            iTween.MoveTo(star3, iTween.Hash(
                            "position", new Vector3(51f, -0.3f, 0),
                            "time", 0.08f,
                            "easetype", iTween.EaseType.linear,
                            "islocal", true,
                            "ignoretimescale", true));
        }
    }
}
