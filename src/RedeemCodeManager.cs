/*
 * Redeems a typed code by downloading a matching .dat file from a fixed server folder and writing
 * it over a local config file. Submit checks the entry and starts the DownloadFile coroutine,
 * which tests reachability, probes the URL with CheckWebsite, downloads with WWW and asks
 * pathForDocumentsFile where to save. That path comes from splitting the code on dashes and
 * mapping its second and third parts, through MapInitialsToFileName, to a config file name and
 * folder. The submit button stays disabled for the whole attempt, every exit re-enables it, and
 * MessageTextDisplayE shows each outcome briefly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.IO;

public class RedeemCodeManager : MonoBehaviour
{
    public InputField input;
    public Button submit;
    public string fileNameToRead;
    public Text ShowText;



    /// <summary>
    /// Static rather than const, so it can be reassigned at runtime; the code and ".dat" are
    /// appended to it to form the download URL.
    /// </summary>
    public static string path = "http://downloads.example/KitchenStationChef/GameState/";
    public const string NO_INTERNET_CONNECTION = "NO INTERNET CONNECTION,PLEASE RETRY.";
    /// <summary>
    /// A single space, used to clear the status text after a message.
    /// </summary>
    public const string BLANK_MSG = " ";
    public const string NO_FILE_EXISTS = "WRONG CODE,PLEASE TRY AGAIN.";
    public const string FILE_DOWNLOADED = "DOWNLOADED.";
    public const string FILE_DOWNLOADING = "DOWNLOADING...";
    public const string FILE_NOT_SAVED = "NOT SAVED,PLEASE RETRY.";
    /// <summary>
    /// Files mapped to this folder name are written straight into the base folder instead of a
    /// subfolder.
    /// </summary>
    const string NewYorkConfigName = "NewYorkConfigs";

    public GameObject redeemCodePanel;

    // Use this for initialization
    void Start()
    {
    }

    //Begin this call on button clicked
    public void Submit()
    {
        // Disabled first so a second click cannot start another download while the coroutine runs.
        submit.interactable = false;
        fileNameToRead = input.text;
        Debug.Log(fileNameToRead);
        // Only the space character is rejected; an empty entry passes and goes on to the download.
        if(fileNameToRead.Contains(" "))
        {
            ShowText.text = "SPACE FOUND";
            submit.interactable = true;
        }
        else
        {
            StartCoroutine(DownloadFile(fileNameToRead));
        }
    }

    IEnumerator DownloadFile(string fileName)
    {
        // For example, the code "ABC-C-N1" requests path + "ABC-C-N1.dat".
        var serverUrl = path + fileName + ".dat";
        Debug.Log("serverUrl : " + serverUrl);

        //Check if local connection exists
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            //Connection exists

            //check if url provided exists
            bool fileExist = CheckWebsite(serverUrl);
            if (fileExist)
            {
                //file exists and will be downloaded
                ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
                // The request is polled once per frame, and reachability is checked again on each
                // poll so a lost connection ends the attempt early.
                var www = new WWW(serverUrl);
                while (!www.isDone)
                {
                    Debug.Log("Progress: " + www.progress);

                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        //Connection    Lost
                        StartCoroutine(MessageTextDisplayE(NO_INTERNET_CONNECTION));
                        submit.interactable = true;
                        yield break;
                    }
                    yield return null;
                }   
                // Any WWW error ends here before anything is written, so the local file is only
                // replaced after a complete download.
                if (!string.IsNullOrEmpty(www.error))
                {
                    //Download failed: the config file is left as it is
                    submit.interactable = true;
                    StartCoroutine(MessageTextDisplayE(NO_INTERNET_CONNECTION));
                    yield break;
                }
                var dataBytes = www.bytes;

                //check file name and save accordingly
                var writePath = pathForDocumentsFile(fileName);
                // Null means the mapped name would resolve outside the base folder, and it is
                // reported the same way as a code with no server file.
                if (writePath == null)
                {
                    submit.interactable = true;
                    // Display File Does Not Exist
                    StartCoroutine(MessageTextDisplayE(NO_FILE_EXISTS));
                    yield break;
                }
                if (!WriteAllBytesToFile(writePath, dataBytes))
                {
                    submit.interactable = true;
                    StartCoroutine(MessageTextDisplayE(FILE_NOT_SAVED));
                    yield break;
                }

                // On success the button is re-enabled only when the message coroutine finishes,
                // about 2.2 seconds later.
                StartCoroutine(MessageTextDisplayE(FILE_DOWNLOADED));
                Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", redeemCodePanel);
            }
            else
            {
                submit.interactable = true;
                // Display File Does Not Exist
                StartCoroutine(MessageTextDisplayE(NO_FILE_EXISTS));
            }
        }
        else
        {
            submit.interactable = true;
            //Display Nointernt Connection msg
            StartCoroutine(MessageTextDisplayE(NO_INTERNET_CONNECTION));
        }
    }

    /// <summary>
    /// Accepts a certificate with no policy errors; any error other than a chain error rejects it
    /// at once.
    /// </summary>
    public bool MyRemoteCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
        {
            // Masking out the chain-error bit leaves only name-mismatch or missing-certificate
            // errors, which cannot be accepted.
            if ((sslPolicyErrors & ~System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != System.Net.Security.SslPolicyErrors.None)
            {
                return false;
            }
            // Status entries that only report unknown revocation are skipped; every other entry
            // triggers a fresh chain build with online revocation checks over the whole chain and
            // a one-minute retrieval timeout.
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    continue;
                }
                chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                bool chainIsValid = chain.Build((X509Certificate2)certificate);
                if (!chainIsValid)
                {
                    isOk = false;
                    break;
                }
            }
        }
        // Stays true when every status entry was RevocationStatusUnknown or the chain reported no
        // entries.
        return isOk;
    }

    IEnumerator MessageTextDisplayE(string message)
    {
        // The input is cleared at once, the message appears after 0.2 seconds, and it is blanked
        // two seconds later, when the button is re-enabled.
        input.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        ShowText.text = message;

        yield return new WaitForSeconds(2f);
        ShowText.text = BLANK_MSG;
        submit.interactable = true;
    }

    /*
     * Check if URL exists
     */
    public bool CheckWebsite(string URL)
    {
        // ServicePointManager holds a single static callback, so this assignment replaces the one
        // set in DownloadFile, and the last one set applies to later requests.
        ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidation;

        try
        {
            ShowText.text = RedeemCodeManager.FILE_DOWNLOADING;
            var myHttpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
            // GetResponse blocks the calling frame until the server answers; HttpWebRequest throws
            // WebException for error status codes, so a missing file returns false through the
            // catch.
            var myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("<<<<< EXCEPTION >>>>" + e);
            return false;
        }
    }

    /// <summary>
    /// Same checks as MyRemoteCertificateValidationCallback, step for step.
    /// </summary>
    public bool MyRemoteCertificateValidation(System.Object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
        {
            if ((sslPolicyErrors & ~System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != System.Net.Security.SslPolicyErrors.None)
            {
                return false;
            }
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    continue;
                }
                chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                bool chainIsValid = chain.Build((X509Certificate2)certificate);
                if (!chainIsValid)
                {
                    isOk = false;
                    break;
                }
            }
        }
        return isOk;
    }

    /*
     * Read file form any platform as a byte[] array
     * r/w depending on build platform
     */
    public static byte[] ReadAllBytesFile(string path)
    {
        // Starts as an empty array, so a failed read and an empty file both return zero bytes.
        var bytes = new byte[0];
        try
        {
            bytes = File.ReadAllBytes(path);      
        }
        catch(Exception e)
        {
            Debug.Log(e.Message);
        }
        return bytes;
    }

    /*
     * Write file to any platform; false when it could not be written
     */
    public static bool WriteAllBytesToFile(string file, byte[] bytes)
    {
        try
        {
            // Throws when the target folder does not exist, because WriteAllBytes creates no
            // folders; the caller then shows FILE_NOT_SAVED.
            File.WriteAllBytes(file, bytes);
        }
        catch(Exception e)
        {
            Debug.Log(e.Message);
            return false;
        }
        return true;
    }

    /*
     * Get file path in the app's data folder, per platform
     */
    public static string pathForDocumentsFile(string filename)
    {
        // The code needs at least three dash-separated parts, since MapInitialsToFileName indexes
        // [0] to [2] and throws IndexOutOfRangeException on fewer.
        string[] splitStr = filename.Split(new string[] { "-" }, StringSplitOptions.None);

        var fileSplit = MapInitialsToFileName(splitStr);
        
        // After mapping, "X-C-P2" gives "CurrencyConfigParis" here and "ParisConfigs" below,
        // giving ParisConfigs/CurrencyConfigParis.dat; "X-L-N1" gives LevelsConfig.dat directly in
        // the base folder.
        var fileNameWithConfig = fileSplit[1]; 
        var fileParentFolderName = fileSplit[2];
        Debug.Log("fileParentFolderName: "+fileParentFolderName);
        if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            Debug.Log("path1 : " + path);
            // Drops the last segment, so files go in the parent of persistentDataPath.
            path = path.Substring(0, path.LastIndexOf('/'));
            Debug.Log("path2 : " + path);
            if (string.Equals(fileParentFolderName, NewYorkConfigName))
            {
                return CombineInsideFolder(path, fileNameWithConfig+".dat");
            }
            else
            {
                return CombineInsideFolder(path, fileParentFolderName + "/" + fileNameWithConfig + ".dat");
            }
            
        }
        else
        {
            string dataPath = Application.dataPath;
            string path = Application.persistentDataPath;
            Debug.Log("path01 : " + dataPath);
            Debug.Log("path02 : " + path);
            // Off Android the base is the parent folder of Application.dataPath.
            dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
            Debug.Log("path2 : " + dataPath);
           
            // Only logged; the raw code is never used as the returned path.
            Debug.Log("path3 : " + System.IO.Path.Combine(dataPath, filename));
            if (string.Equals(fileParentFolderName, NewYorkConfigName))
            {
                return CombineInsideFolder(dataPath, fileNameWithConfig + ".dat");
            }
            else
            {
                return CombineInsideFolder(dataPath, fileParentFolderName + "/" + fileNameWithConfig + ".dat");
            }
        }
    }

    /// <summary>
    /// Returns the combined path only when its fully resolved form lies under the base folder,
    /// otherwise null.
    /// </summary>
    private static string CombineInsideFolder(string baseFolder, string relative)
    {
        string combined = System.IO.Path.Combine(baseFolder, relative);
        string baseFull = System.IO.Path.GetFullPath(baseFolder);
        string separator = System.IO.Path.DirectorySeparatorChar.ToString();
        string prefix = baseFull.EndsWith(separator) ? baseFull : baseFull + separator;
        string full = System.IO.Path.GetFullPath(combined);
        // For example, "X-C-.." keeps ".." as the folder, giving "../C.dat", which resolves above
        // the base folder and returns null.
        return full.StartsWith(prefix, StringComparison.Ordinal) ? combined : null;
    }

    /*
     * Call to map Initials to actual file name
     */ 
    public static string[] MapInitialsToFileName(string[] splitStr)
    {
        // Only the first three parts are read; any further dash-separated parts pass through
        // unchanged.
        string currentStore = splitStr[0];
        string firstCharString = splitStr[1];
        string parentFolder = splitStr[2];
        //CurrencyConfig or NewYorkConfig
        if (firstCharString == "C" && parentFolder == "N1")
        {
            //load from new yrk, currency config
            splitStr[1] = "CurrencyConfig";
            // Second part C, L or S with N1 or P2 selects one of six config files; any other pair
            // leaves both parts unchanged, so "X-Q-Z9" becomes the path Z9/Q.dat.
            splitStr[2] = NewYorkConfigName;
        }
        //LevelsConfig or Paris
        else if (firstCharString == "L" && parentFolder == "N1")
        {
            splitStr[1] = "LevelsConfig";
            splitStr[2] = NewYorkConfigName;
        }
        else if (firstCharString == "S" && parentFolder == "N1")
        {
            //load store items config
            splitStr[1] = "StoreItemConfig";
            splitStr[2] = NewYorkConfigName;
        }

        else if (firstCharString == "C" && parentFolder == "P2")
        {
            splitStr[1] = "CurrencyConfigParis";
            splitStr[2] = "ParisConfigs";
        }
        else if (firstCharString == "L" && parentFolder == "P2")
        {
            splitStr[1] = "LevelsConfigParis";
            splitStr[2] = "ParisConfigs";
        }
        else if (firstCharString == "S" && parentFolder == "P2")
        {
            splitStr[1] = "StoreItemConfigParis";
            splitStr[2] = "ParisConfigs";
        }
   
        Debug.Log("splitStr :" + splitStr);
		for (int i = 0; i < splitStr.Length; i++) 
		{
			Debug.Log ("[" + i + "]" + splitStr [i]);
		}
        // The same array passed in, changed in place, not a copy.
        return splitStr;
    }
}
