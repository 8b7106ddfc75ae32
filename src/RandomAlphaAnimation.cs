/*
 * Makes star images twinkle by fading their alpha in and out forever. Start hides them instantly,
 * since a fade with duration 0 is immediate, and then starts one of two coroutines. In multi-star
 * mode, each cycle fades a random image in over 1 second and out over 1 second, then waits 0.5
 * seconds. The next fade-in therefore overlaps the previous fade-out. In single-star mode, one
 * image fades in and out, with a 1 to 4 second gap between fades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomAlphaAnimation : MonoBehaviour
{
    public Image[] starImgs;
    public bool isSingleStarAnim;
    public Image singleStarImage;
    
	// Use this for initialization
	void Start ()
    {

        if(!isSingleStarAnim)
        {
            for (int i = 0; i < starImgs.Length; i++)
            {
                starImgs[i].CrossFadeAlpha(0, 0, true);
            }
            RandomAlphaAnim();
        }
        else
        {
            singleStarImage.CrossFadeAlpha(0, 0, true);
            RandomAlphaAnimSingleStar();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void RandomAlphaAnim()
    {
        StartCoroutine(IE_AlphaAnim());
    }
    public void RandomAlphaAnimSingleStar()
    {
        StartCoroutine(IE_SingleAlphaAnim());
    }

    IEnumerator IE_AlphaAnim()
    {
        while (true)
        {
            // The integer Range excludes its maximum, so any index of starImgs can be picked, and
            // the same one can be picked twice in a row.
            int random = Random.Range(0, starImgs.Length);

            starImgs[random].CrossFadeAlpha(1, 1, true);
            yield return new WaitForSeconds(1);
            starImgs[random].CrossFadeAlpha(0, 1, true);

            yield return new WaitForSeconds(0.5f);
        }
    }
    IEnumerator IE_SingleAlphaAnim()
    {
        while (true)
        {            
            // Integer Range excludes 5, so the pause after the fade-out is 1, 2, 3 or 4 seconds.
            int random = Random.Range(1, 5);
            singleStarImage.CrossFadeAlpha(1, 1, true);
            yield return new WaitForSeconds(1);
            singleStarImage.CrossFadeAlpha(0, 1, true);
            yield return new WaitForSeconds(random);
        }
    }
}
