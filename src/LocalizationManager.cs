/*
 * Loads key/value text pairs from a JSON TextAsset in Resources into a dictionary and serves
 * lookups by key. LocalizationManager keeps a static instance, loads the English file in Awake and
 * survives scene loads. The JSON maps onto LocalizationData, an array of LocalizationItem
 * key/value pairs, through JsonUtility. Lookups of unknown keys return a fixed placeholder string
 * instead of failing. LocalizedText components read from the instance after a short delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}

public class LocalizationManager : MonoBehaviour
{
    public Text a;

    public static LocalizationManager instance;

    private Dictionary<string, string> localizedText;
    private bool isReady = false;
    private string missingTextString = "Localized Text Not Found";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

        // Still runs on a duplicate, because Destroy only takes effect at the end of the frame.
        LoadLocalizedText("localizedTxt_en");

        DontDestroyOnLoad(this.gameObject);
    }

    public void LoadLocalizedText(string filename)
    {
        // A new dictionary is made on each call, so loading another file replaces the previous
        // entries rather than merging with them.
        localizedText = new Dictionary<string, string>();
        
        TextAsset txtAsset = (TextAsset)Resources.Load(filename, typeof(TextAsset));

        string dataAsJson;

        if(txtAsset!= null)
        {
            dataAsJson = txtAsset.text;
        }
        else
        {
            dataAsJson = string.Empty;
        }

        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

        for (int i = 0; i < loadedData.items.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so every key in the file must be unique.
            localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
        }

        isReady = true;
    }

    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }

    /// <summary>
    /// Strips digits from the lowest upward and then reverses them before printing; for 123 it
    /// collects "3", "2", "1" into "321" and prints "123". An input of 0 skips the loop and prints
    /// an empty string.
    /// </summary>
    public void GetLocalizedValue(int key)
    {      
        int remainder;
        string holdForwardInt = "";
        string actualNumber = "";
        int count = 0;
        while (key != 0)
        {
            remainder = key % 10;
            // Subtracting the remainder first makes the later division by 10 exact.
            key -= remainder;
            if (key != 0)
            {
                key /= 10;
            }
            count += 1;
            holdForwardInt += remainder.ToString();
        }

        for (int i = holdForwardInt.Length - 1; i >= 0; i--)
        {
            actualNumber += holdForwardInt[i];
        }

        print(actualNumber);

    }


    /// <summary>
    /// True once LoadLocalizedText has filled the dictionary.
    /// </summary>
    public bool GetIsReady()
    {
        return isReady;
    }
}
