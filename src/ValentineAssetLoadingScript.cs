/*
 * Downloads an asset bundle named by the caller from a remote server, caching it under the hash
 * that the server's manifest bundle lists, and reveals the event play buttons once its scenes are
 * available. LoadDLCButton, DownloadAsset and CheckStatus all start the LoadDLCFromCache
 * coroutine; on a network failure it shows a message, enables the download button and restarts
 * itself through DisableInternetPanel after two seconds. PlayerPrefs keeps the last bundle hash
 * and a per-KEY flag that Start uses to reload the bundle on later launches. StartLoading
 * separately animates a fill bar and then loads MainMenu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Networking;
using SimpleJSON;

public class ValentineAssetLoadingScript : MonoBehaviour {
    /// <summary>
    /// Used as the PlayerPrefs key of the downloaded flag, as the field looked up in the server's
    /// version JSON, and as the bundle name that sets that flag when passed as gp.
    /// </summary>
    public string KEY;
    /// <summary>
    /// Compared as a whole string with the server's version value for KEY; Start also parses it
    /// into LocalJsonNode.
    /// </summary>
    public string LocalVersionNo;
    public JSONNode LocalJsonNode;
    public WWW w;
    [Header("Loading Instructions")]
    public string[] Instructions;
    private float incrementvalue;
    int i;

    [Header("Display Items")]
    public Text ShowText;
    public Image FillBar;
    public Image downloadImg;
    public Button downloadBtn;
    public GameObject downloadProgressPanel;
    public GameObject eventPlayButton;

    public GameObject eventPlayPlayButton;
    public GameObject eventPopUpButton;
    /// <summary>
    /// Static, so the loaded bundle is shared by every instance and outlives scene loads; each
    /// LoadDLCFromCache run unloads it, with its loaded objects, before fetching again.
    /// </summary>
    static AssetBundle assetBundleValentine = new AssetBundle();
    List<string> sceneNames = new List<string>();
    private WWW AssetBundel;
    public Text progressTxt;

	// Use this for initialization
	void Start () {
        LocalJsonNode = JSON.Parse(LocalVersionNo);
        // A flag of 1, written after a successful download of the KEY bundle, makes the bundle
        // load again automatically.
        if (PlayerPrefs.GetInt(KEY, 0) == 1)
        {
            CheckStatus(KEY);
        }
        EnableDownloadButton();

    }

    public void LoadDLCButton(string gp)
    {
        Debug.Log("Call1");
        StartCoroutine(LoadDLCFromCache(gp));
        
    }

    public void StartDisclaimer()
    {
    }

    IEnumerator Start_Disclaimer(string gp)
    {
        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(5f);

    }

    public void StartLoading()
    {
        FillBar.fillAmount = 0;
        // One step per 0.1 s tick so the bar fills after Instructions.Length * 2 seconds; for
        // example, 3 instructions give 60 steps of 1/60 each. An empty array makes the divisor 0
        // and the step infinite.
        incrementvalue = ((Instructions.Length * 2) * 10);
        incrementvalue = 1f / incrementvalue;
        // MainMenu loads after 2 s whatever the bar shows, so with 3 instructions the bar stands
        // near 20/60, one third.
        StartCoroutine(waitforchange());
        // barset is invoked by name, so renaming the method stops the bar.
        InvokeRepeating("barset", 0.1f, 0.1f);
    }

    public void barset()
    {
        FillBar.fillAmount = (FillBar.fillAmount + incrementvalue);
        
    }

    IEnumerator waitforchange()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("MainMenu");

    }

    IEnumerator LoadDLCFromCache(string gp)
    {

        Debug.Log("Call2");
        sceneNames.Clear();

        if (assetBundleValentine != null)
        {
            // Unload(true) also destroys objects loaded from the previous bundle, so nothing from
            // it may still be in use here.
            assetBundleValentine.Unload(true);
        }
        //loading/accessing bundle
        WWW HKeyAssetBundle = new WWW(APPCONSTANTS.CHRISTMAS_SERVER_URL + APPCONSTANTS.AS_BUNDLE_STRING);
        // Polls the manifest download each frame; losing connectivity during the wait switches to
        // loading gp from the cache under the last saved hash.
        while (!HKeyAssetBundle.isDone)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                WWW cachedBundle = WWW.LoadFromCacheOrDownload(APPCONSTANTS.CHRISTMAS_SERVER_URL + gp, Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH)));
                yield return cachedBundle;
                // A null bundle means the cache held no copy for that hash; the failure path shows
                // the no-internet text and schedules a retry.
                if (cachedBundle.assetBundle == null)
                {
                    ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
                    downloadProgressPanel.SetActive(false);
                    EnableDownloadButton();
                    StartCoroutine(DisableInternetPanel(gp));
                    yield break;
                }
                assetBundleValentine = cachedBundle.assetBundle;
                sceneNames.AddRange(assetBundleValentine.GetAllScenePaths());
                DisableDownloadButton();
                downloadProgressPanel.SetActive(false);
                NewCategoryUnlockCalling();
                StartCoroutine(Start_Disclaimer(gp));
                yield break;
            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(HKeyAssetBundle.error))
        {
            ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
            downloadProgressPanel.SetActive(false);
            EnableDownloadButton();
            StartCoroutine(DisableInternetPanel(gp));
            yield break;
        }
        //Access mapToHashAssetBundleManifest file in the asset bundle
        AssetBundleManifest HKeyAssetBundleManifest = HKeyAssetBundle.assetBundle.LoadAsset(APPCONSTANTS.AS_BUNDLE_MANIFEST_STRING) as AssetBundleManifest;
        //Get the hash of our bundle containing our level
        Hash128 assetBundleHash = HKeyAssetBundleManifest.GetAssetBundleHash(gp);
        //Unload our AssetBundleManifest bundle
        HKeyAssetBundle.assetBundle.Unload(false);
        HKeyAssetBundle.Dispose();
        Debug.Log("OyeOye : " + assetBundleHash);
        Debug.Log("Hash128 : " + Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH)));
        //Access the bundle containing our scene only if the hash is different to the existing cached one, thus see if we need to download a new version
        if (!assetBundleHash.Equals(Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH))))
        {
            // Reached only when the server's hash for gp differs from the saved one, so the
            // version file is checked before downloading.
            Debug.Log("Oye");
            ShowText.text = "DOWNLOADING";
            EnableDownloadButton();
            //Following code is just for checking for updated assetbundle we pass on our button which will be downloaded
            //Checking for new version if the asset bundle downloaded before
            WWW WebData = new WWW(APPCONSTANTS.CHRISTMAS_SERVER_URL + APPCONSTANTS.AS_BUNDLE_VERSION_FILE_NAME_JSON);
            yield return WebData;
            string post = WebData.text;

            Debug.Log("Post: " + post);
            JSONNode N = JSON.Parse(post);
            if (!string.IsNullOrEmpty(WebData.error))
            {
                Debug.Log(WebData.error);
            }
            else
            {

                Debug.Log(KEY + " Version No: " + N[KEY].Value);
                Debug.Log("Local Version No: " + LocalVersionNo);
                Debug.Log("Check: " + (!N[KEY].Value.Equals(LocalVersionNo)));
                // Compares the server's value under KEY with the raw LocalVersionNo string; a
                // mismatch stops the load only when the saved hash, or its default, is an empty
                // string, otherwise the download below still runs.
                if (!N[KEY].Value.Equals(LocalVersionNo)) //if loaded asset's version and dowmloaded version does not match than warn user that old content was loaded from!!!!!!!!
                {
                    if ((PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH, APPCONSTANTS.AS_BUNDLE_HASH_DEF_VAL) == string.Empty))
                    {
                        // Stops with no retry scheduled; the button is still enabled from the step
                        // above, so the user can start again.
                        ShowText.text = APPCONSTANTS.NOT_COMPATIBLE_ASSET_BUNDLE_AVAILABLE;
                        Debug.Log("ffff");
                        yield break;
                    }
                    Debug.Log("rrrrr");
                    Debug.Log("qqqqq");
                }
                Debug.Log("q1");
            }
            Debug.Log("q2");
        }
        Debug.Log("q3");
        //If the cached version avilable is different to one we have taken from assetbundlebundle
        Debug.Log("Morgan :" + assetBundleHash);
        // Downloads the bundle for gp, or reuses a cached copy that matches the server's current
        // hash.
        WWW HKeyAssetBundle2 = WWW.LoadFromCacheOrDownload(APPCONSTANTS.CHRISTMAS_SERVER_URL + gp, assetBundleHash);
        // Saved before the download ends, so after a failed download a retry skips the version
        // check and an offline start asks the cache for this hash.
        PlayerPrefs.SetString(APPCONSTANTS.AS_BUNDLE_HASH, assetBundleHash.ToString());
        DisableDownloadButton();
        downloadProgressPanel.SetActive(true);
        ShowText.text = "DOWNLOADING";
        while (!HKeyAssetBundle2.isDone)
        {
            FillBar.fillAmount = HKeyAssetBundle2.progress;
            // A progress of 0.456 shows as 45%, since the cast truncates.
            progressTxt.text = (int)(HKeyAssetBundle2.progress * 100) + "%";
            // Losing connectivity stops waiting on the download and retries after 2 s, like the
            // other failure paths.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Network Avail :::::");
                ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
                StartCoroutine(DisableInternetPanel(gp));
                downloadProgressPanel.SetActive(false);
                EnableDownloadButton();
                yield break;
            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(HKeyAssetBundle2.error))
        {
            ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
            StartCoroutine(DisableInternetPanel(gp));
            downloadProgressPanel.SetActive(false);
            EnableDownloadButton();
            yield break;
        }
        Debug.Log("Progress Bar Asset:::::");
        assetBundleValentine = HKeyAssetBundle2.assetBundle;
        sceneNames.AddRange(assetBundleValentine.GetAllScenePaths());
        ShowText.text = string.Empty;
        DisableDownloadButton();
        downloadProgressPanel.SetActive(false);
        NewCategoryUnlockCalling();
        // Only the bundle named by KEY sets the flag that makes Start reload it on later launches.
        if (gp == KEY && PlayerPrefs.GetInt(KEY) == 0)
        {
            PlayerPrefs.SetInt(KEY, 1);
        }
        StartCoroutine(Start_Disclaimer(gp));
    }

    /// <summary>
    /// Waits 2 s, then restarts the whole load for the same gp, so a failing load keeps retrying
    /// while this object stays active.
    /// </summary>
    IEnumerator DisableInternetPanel(string gp)
    {
        yield return new WaitForSeconds(2f);

        StartCoroutine(LoadDLCFromCache(gp));
    }

    public void DownloadAsset(string gp)
    {
        LoadDLCButton(gp);
    }

    public void CheckStatus(string gp)
    {
        LoadDLCButton(gp);
    }

    public void EnableDownloadButton()
    {
        downloadBtn.interactable = true;
        downloadImg.enabled = true;
    }

    public void DisableDownloadButton()
    {
        downloadBtn.interactable = false;
        downloadImg.enabled = false;
    }

    /// <summary>
    /// Shows both play buttons and hides the pop-up button once a bundle's scenes are available.
    /// </summary>
    public void NewCategoryUnlockCalling()
    {
        eventPlayButton.SetActive(true);
        eventPlayPlayButton.SetActive(true);
        eventPopUpButton.SetActive(false);

    }
}
