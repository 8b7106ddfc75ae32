/*
 * Waits 0.1 seconds, then sets this object's Text to LocalizationManager's value for key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{

    public string key;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);

        Text text = gameObject.GetComponent<Text>();
        text.text = LocalizationManager.instance.GetLocalizedValue(key);
    }
	
}
