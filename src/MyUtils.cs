/*
 * Static helpers: one builds a platform-dependent file path, and the rest are thin PlayerPrefs
 * wrappers that store booleans as the integers 1 and 0.
 */
using UnityEngine;
using System.IO;

public class MyUtils : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds the path by trimming Unity's data paths. On iOS it drops the last five characters of
    /// dataPath, then the last folder, then adds Documents, so /x/App/Game.app/Data becomes
    /// /x/App/Documents/filename. On Android and other platforms it drops the last folder of
    /// persistentDataPath or dataPath and appends filename directly.
    /// </summary>
    public static string pathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }

    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void SetBool(string key, bool value)
    {
        if (value == true)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }

    /// <summary>
    /// Only a stored 1 reads as true; a missing key reads as 0 and so as false.
    /// </summary>
    public static bool GetBool(string key)
    {
        bool retVal = false;
        int tempVal = PlayerPrefs.GetInt(key);
        if (tempVal == 1)
        {
            retVal = true;
        }
        return retVal;
    }
}
