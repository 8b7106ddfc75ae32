/*
 * Downloads and loads the asset bundle for one content category, named by KEY, and keeps the
 * category's download button and loading overlays in step with it. Start parses LocalVersionNo,
 * then either reloads a bundle already marked as downloaded or enables the download button once
 * enough comment cards are held. Every load goes through the LoadDLCFromCache coroutine, which
 * reads the bundle hash from the server manifest, compares it with the hash saved in PlayerPrefs,
 * and loads through Unity's cache. Each failure path shows a no-internet message and starts a
 * retry two seconds later. On success, NewCategoryUnlockCalling refreshes the unlock state and
 * hides the full-screen loading overlays after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;
public class AssetsLoadingScriptSteak : MonoBehaviour
{
    public string KEY;
    public string LocalVersionNo;
    public JSONNode LocalJsonNode;
    public WWW w;
    [Header("Loading Instructions")]
    public string[] Instructions;

    [Header("Display Items")]
    public Text ShowText;
    public Image FillBar;
    public Image downloadImg;
    public Button downloadBtn;
    public GameObject downloadProgressPanel;
    public GameObject chefPop;
    public GameObject DonutLoadingFull;
    public GameObject BurgerLoadingFull;
    public GameObject BreakfastLoadingFull;
    public GameObject SteakLoadingFull;
    public Text progressTxt;
    public Button underConstructionBtn;
    private float incrementvalue;
    private int i;
    private List<string> sceneNames = new List<string>();
    /// <summary>
    /// Static, so every instance of this component shares one loaded bundle; each load unloads it
    /// with true, which also unloads objects loaded from it, before replacing it.
    /// </summary>
    private static AssetBundle assetBundleSteak = new AssetBundle();
    private WWW AssetBundel;
    public NewCategoryUnlock _NewCategoryUnlock;
    public GameObject cardsNeededBG;

    void Start()
    {
        LocalJsonNode = JSON.Parse(LocalVersionNo);
        Debug.Log("KEY: " + PlayerPrefs.GetInt(KEY) + "---" + gameObject.name);

        // A KEY value of 1 is written at the end of a successful download, so a category
        // downloaded earlier is loaded again on each start.
        if (PlayerPrefs.GetInt(KEY, 0) == 1)
        {
            CheckStatus(KEY);
        }

        // The button is offered only while the category is not yet downloaded; when KEY is already
        // 1 this branch is skipped.
        if (CurrencyController.Instance.CommentCardCount >= _NewCategoryUnlock.CardsNeededToUnlock && PlayerPrefs.GetInt(KEY, 0) == 0)
        {
            Debug.Log("In Complete Comment Card" + gameObject.name);
            EnableDownloadButton();
        }
    }

    /// <summary>
    /// DownloadAsset and CheckStatus both route here, so every entry point runs the same coroutine.
    /// </summary>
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

        // Sets the bar to fill in Instructions.Length * 2 seconds: with 3 instructions the step is
        // 1/60 per 0.1 s tick, so it fills after 6 s.
        incrementvalue = Instructions.Length * 2 * 10;
        incrementvalue = 1f / incrementvalue;

        StartCoroutine(waitforchange());

        // InvokeRepeating finds the method by its name as a string, so renaming barset stops the
        // bar without a compile error.
        InvokeRepeating("barset", .1f, .1f);
    }
    public void barset()
    {
        FillBar.fillAmount += incrementvalue;
    }

    IEnumerator waitforchange()
    {

        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene("MainMenu");
    }
    private IEnumerator LoadDLCFromCache(string gp)
    {
        Debug.Log("Call2 " + gameObject.name);
        // Cleared first because a retry restarts this coroutine and would otherwise add the same
        // scene paths again.
        sceneNames.Clear();

        if (assetBundleSteak != null)
        {
            assetBundleSteak.Unload(true);
        }
        Debug.Log("Unload karo");

        // Downloads the manifest bundle, which holds the current hash of every bundle on the
        // server.
        WWW HKeyAssetBundle = new WWW(APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_STRING);
        while (!HKeyAssetBundle.isDone)
        {
            // Going offline while the manifest is still downloading falls back to the cached copy
            // that matches the hash saved from the last download.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                WWW cachedBundle = WWW.LoadFromCacheOrDownload(APPCONSTANTS.SERVER_URL + gp, Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH + KEY)));
                yield return cachedBundle;
                // A null bundle means the cache holds no copy with that hash, so the button is
                // re-enabled and a retry is scheduled.
                if (cachedBundle.assetBundle == null)
                {
                    ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
                    downloadProgressPanel.SetActive(false);
                    Debug.Log("IN LOAD DLC FROM CACHE METHOD :::: " + gameObject.name);
                    EnableDownloadButton();
                    StartCoroutine(DisableInternetPanel(gp));
                    yield break;
                }
                else
                {
                    // The cached load ends here and does not touch the KEY flag.
                    assetBundleSteak = cachedBundle.assetBundle;
                    sceneNames.AddRange(assetBundleSteak.GetAllScenePaths());

                    DisableDownloadButton();
                    downloadProgressPanel.SetActive(false);
                    NewCategoryUnlockCalling();
                    yield break;
                }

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
        //Compare_AssetBundle_Version

        Debug.Log("MASLA : " + gameObject.name);
        // Only the hash for bundle gp is needed, so the manifest bundle is unloaded with false and
        // disposed right after reading it.
        AssetBundleManifest HKeyAssetBundleManifest = HKeyAssetBundle.assetBundle.LoadAsset(APPCONSTANTS.AS_BUNDLE_MANIFEST_STRING) as AssetBundleManifest;
        Hash128 assetBundleHash = HKeyAssetBundleManifest.GetAssetBundleHash(gp);
        HKeyAssetBundle.assetBundle.Unload(false);
        HKeyAssetBundle.Dispose();

        Debug.Log("OyeOye : " + assetBundleHash);
        Debug.Log("Hash128 : " + Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH + KEY)));
        // A mismatch means the server holds a different build of this bundle than the one last
        // stored.
        if (!assetBundleHash.Equals(Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH + KEY))))
        {
            Debug.Log("Oye");
            ShowText.text = APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE;
            Debug.Log("In Complete Comment Card 111::: " + gameObject.name);
            EnableDownloadButton();

            // Reads the server version file and compares its entry for KEY with LocalVersionNo.
            WWW wwww = new WWW(APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_VERSION_FILE_NAME_JSON);
            yield return wwww;
            string post = wwww.text;
            Debug.Log("Post: " + post);
            JSONNode Newnode = JSON.Parse(post);

            if (!string.IsNullOrEmpty(wwww.error))
                Debug.Log(wwww.error);
            else
            {
                Debug.Log(KEY + " Version No: " + Newnode[KEY].Value.ToString());
                Debug.Log("Local Version No: " + LocalVersionNo);
                Debug.Log("Check: " + !Newnode[KEY].Value.ToString().Equals(LocalVersionNo));
                if (!Newnode[KEY].Value.ToString().Equals(LocalVersionNo))
                {
                    // When the versions differ and the stored hash reads as empty, the coroutine
                    // stops with the not-compatible message. In every other case it falls through
                    // to the download below.
                    if (PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH + KEY, APPCONSTANTS.AS_BUNDLE_HASH_DEF_VAL) == string.Empty)
                    {
                        ShowText.text = APPCONSTANTS.NOT_COMPATIBLE_ASSET_BUNDLE_AVAILABLE;
                        Debug.Log("ffff");
                        yield break;
                    }
                    else
                    {
                        Debug.Log("rrrrr");
                    }
                    Debug.Log("qqqqq");
                }
                Debug.Log("q1");
            }
            Debug.Log("q2");
        }
        Debug.Log("q3");
        Debug.Log("Marlo :" + assetBundleHash);
        // The cache is keyed by hash, so an unchanged hash loads from disk and a new one downloads
        // again.
        WWW www = WWW.LoadFromCacheOrDownload(APPCONSTANTS.SERVER_URL + gp, assetBundleHash);
        // The hash is saved before the download finishes, so an interrupted download leaves the
        // new hash stored.
        PlayerPrefs.SetString(APPCONSTANTS.AS_BUNDLE_HASH + KEY, assetBundleHash.ToString());
        DisableDownloadButton();
        downloadProgressPanel.SetActive(true);
        underConstructionBtn.interactable = false;
        ShowText.text = APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE;
        while (!www.isDone)
        {
            FillBar.fillAmount = www.progress;

            // Truncates progress: 0.437 shows as "43%".
            progressTxt.text = ((int)(www.progress * 100)) + "%";
            // Losing the network mid-download aborts this run and hands over to the two-second
            // retry.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
                StartCoroutine(DisableInternetPanel(gp));
                downloadProgressPanel.SetActive(false);
                Debug.Log("In Complete Comment Card22222:::: " + gameObject.name);
                EnableDownloadButton();
                yield break;
            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
            StartCoroutine(DisableInternetPanel(gp));
            downloadProgressPanel.SetActive(false);
            EnableDownloadButton();
            yield break;
        }
        assetBundleSteak = www.assetBundle;

        Debug.Log("Count: " + sceneNames.Count);
        Debug.Log("Marlohhgg :" + assetBundleHash);
        // Scene paths come from the freshly loaded bundle; the count logged just above is taken
        // before they are added.
        sceneNames.AddRange(assetBundleSteak.GetAllScenePaths());


        for (int i = 0; i < sceneNames.Count; i++)
        {
            Debug.Log(" scene name :" + i + "-->>" + sceneNames[i]);
        }

        Debug.Log("Marlohh :" + assetBundleHash);
        ShowText.text = string.Empty;
        DisableDownloadButton();
        downloadProgressPanel.SetActive(false);
        NewCategoryUnlockCalling();

        // The downloaded flag is set only when the bundle name equals KEY, the same value Start
        // uses for CheckStatus.
        if (gp == KEY && PlayerPrefs.GetInt(KEY) == 0)
        {
            PlayerPrefs.SetInt(KEY, 1);
            Debug.Log("KEYYY: " + PlayerPrefs.GetInt(KEY) + "---" + gameObject.name);
        }
    }

    /// <summary>
    /// Each failure path starts this, so loading repeats every two seconds until one attempt
    /// succeeds or reaches another stop.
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
    /// <summary>
    /// Enabling the download button also locks underConstructionBtn and hides the cards-needed
    /// background.
    /// </summary>
    public void EnableDownloadButton()
    {
        downloadBtn.interactable = true;
        downloadImg.enabled = true;
        underConstructionBtn.interactable = false;
        chefPop.SetActive(true);
        cardsNeededBG.SetActive(false);
    }
    /// <summary>
    /// Leaves underConstructionBtn and cardsNeededBG as they are; the download path locks
    /// underConstructionBtn itself.
    /// </summary>
    public void DisableDownloadButton()
    {
        downloadBtn.interactable = false;
        downloadImg.enabled = false;
        chefPop.SetActive(false);
    }


    /// <summary>
    /// Runs after a bundle has loaded, from cache or network. It also clears the shared
    /// loading-screen name in MyConstants.
    /// </summary>
    public void NewCategoryUnlockCalling()
    {
        _NewCategoryUnlock.CheckForCategoryUnlock();
        _NewCategoryUnlock.UpdateTextAndLoadLevels();
        StartCoroutine(IE_LoadingScreenDelay());
        MyConstants.ASSET_LOADING_SCREEN = string.Empty;
    }

    /// <summary>
    /// After five seconds, turns off whichever of the four loading overlays is active, whichever
    /// category opened it.
    /// </summary>
    IEnumerator IE_LoadingScreenDelay()
    {
        yield return new WaitForSeconds(5f);
        if (DonutLoadingFull.activeInHierarchy)
        {
            DonutLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        if (BurgerLoadingFull.activeInHierarchy)
        {
            BurgerLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        if (BreakfastLoadingFull.activeInHierarchy)
        {
            BreakfastLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        if (SteakLoadingFull.activeInHierarchy)
        {
            SteakLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        yield break;
    }
    void OnDestroy()
    {
    }
}
