/*
 * Animates this object's Image by swapping sprites forever. Normal lights show a random sprite
 * from the first MaxSPRCount entries every 0.7 seconds. Download buttons alternate sprites 0 and 1
 * every 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SearchLightAnim : MonoBehaviour
{
    public Sprite[] searchLightSPR;
    Image lightImg;
    /// <summary>
    /// Upper bound for the random pick, which excludes it; it must not exceed
    /// searchLightSPR.Length.
    /// </summary>
    public int MaxSPRCount;
    public bool isAssetDownloadButton;
    // Use this for initialization
    void Start()
    {
        lightImg = GetComponent<Image>();
        if (isAssetDownloadButton)
        {
            // The bool overload is chosen for its signature; the value passed has no effect inside
            // it.
            StartCoroutine(IE_SearchLightAnim(isAssetDownloadButton));
        }
        else
            StartCoroutine(IE_SearchLightAnim());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator IE_SearchLightAnim()
    {
        while (true)
        {
            int random = Random.Range(0, MaxSPRCount);
            lightImg.sprite = searchLightSPR[random];
            yield return new WaitForSeconds(0.7f);
        }
    }
    
    /// <summary>
    /// Needs at least two sprites in searchLightSPR.
    /// </summary>
    IEnumerator IE_SearchLightAnim(bool isAssetDownloadButton)
    {
        while (true)
        {
            lightImg.sprite = searchLightSPR[0];
            yield return new WaitForSeconds(0.3f);
            lightImg.sprite = searchLightSPR[1];
            yield return new WaitForSeconds(0.3f);
        }
    }
}
