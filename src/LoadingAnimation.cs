using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour
{
    public Image barfillFG;
    public string sceneName;
    float time = 0.5f, delay = 0.05f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IE_BarFill());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Grows the fill by an increasing step every 0.03 s until the image is full.
    /// </summary>
    IEnumerator IE_BarFill()
    {
        float fillAmount = 0;
        while (barfillFG.fillAmount < 1)
        {
            // The step grows each pass, so the bar speeds up: after 10 passes the step is 0.001
            // and the total added is about 0.0055.
            fillAmount += 0.0001f;
            yield return new WaitForSeconds(0.03f);
            // The loop ends only once fillAmount reaches 1, which Image clamps to.
            barfillFG.fillAmount += fillAmount;
        }
    }
}
