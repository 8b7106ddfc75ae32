/*
 * Sets the sibling CurvedText once at Start to the localized value for key.
 */
using UnityEngine;

public class CurvedLocalizedText : MonoBehaviour
{
    public string key;
    void Start()
    {

        CurvedText curvedText = gameObject.GetComponent<CurvedText>();
        curvedText.text = LocalizationManager.instance.GetLocalizedValue(key);
    }

    void Update()
    {

    }
}
