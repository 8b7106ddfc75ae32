/*
 * Loops a car forever: a 3.5 s linear slide right, a 3.7 s wait so the slide finishes, a snap back
 * left, then a random pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IE_CarAnim());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator IE_CarAnim()
    {
        while(true)
        {
            // The integer Random.Range excludes its upper bound, so each pause is 1 to 4 whole
            // seconds.
            int random = Random.Range(1, 5);
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(11.72f, 4.71f, 0f), "time", 3.5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", false));
            yield return new WaitForSeconds(3.7f);
            gameObject.transform.localPosition = new Vector3(-11.72f, 4.28f, 0f);
            yield return new WaitForSeconds(random);
        }
    }
}
