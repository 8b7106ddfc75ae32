/*
 * Manages one downloadable content bundle, identified by KEY, and the UI that reports on it. Start
 * rechecks the bundle when PlayerPrefs marks KEY as downloaded, or shows the download button once
 * enough comment cards are collected. LoadDLCFromCache fetches the manifest bundle and compares
 * the bundle's hash with the one stored under AS_BUNDLE_HASH+KEY. It then loads from cache or
 * downloads, driving the fill bar and text as it goes. Failures re-enable the download button and
 * retry after two seconds; success records the hash, sets KEY to 1 and calls
 * NewCategoryUnlockCalling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;
using System.Collections.Generic;
using System;

public class AssetsLoadingScript : MonoBehaviour
{
	/// <summary>
	/// Serves as the PlayerPrefs flag name (1 means downloaded), the suffix of the stored-hash key,
	/// and the lookup key in the remote version JSON.
	/// </summary>
	public string KEY;

	/// <summary>
	/// Compared as plain text against the remote version string for KEY.
	/// </summary>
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

	public NewCategoryUnlock _NewCategoryUnlock;

	public GameObject cardsNeededBG;

	List<string> sceneNames = new List<string> ();

	private float incrementvalue;

	private int i;

	/// <summary>
	/// Static, so every instance shares one loaded bundle; each load attempt unloads whatever
	/// another instance loaded.
	/// </summary>
	private static AssetBundle assetBundle = new AssetBundle ();

	private WWW AssetBundel;
	
	void Start ()
	{

		LocalJsonNode = JSON.Parse(LocalVersionNo);
		// Only bundles already downloaded once are rechecked automatically on start.
		if (UnityEngine.PlayerPrefs.GetInt (KEY, 0) == 1) {
			
			CheckStatus (KEY);
		} 

		// With enough cards but no download yet, the player is offered the button rather than an
		// automatic download.
		if (((CurrencyController.Instance.CommentCardCount >= _NewCategoryUnlock.CardsNeededToUnlock) && UnityEngine.PlayerPrefs.GetInt (KEY, 0) == 0)) {
			EnableDownloadButton ();

		}

	}

	public void LoadDLCButton (string gp)
	{
		UnityEngine.Debug.Log("Call1");
		StartCoroutine (LoadDLCFromCache (gp));
	}

	public void StartDisclaimer ()
	{
	}

	IEnumerator Start_Disclaimer (string gp)
	{
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (5f);
	}

	public void StartLoading ()
	{
		FillBar.fillAmount = 0.0f;
		// Sets a per-tick step; with 3 instructions that is 3*2*10 = 60, so the bar gains 1/60
		// every 0.1 s and would fill in 6 s. With 0 instructions the step is 1/0 = infinity and
		// the bar fills on the first tick.
		incrementvalue = Instructions.Length * 2 * 10;
		incrementvalue = (1 / incrementvalue);
		StartCoroutine (waitforchange ());
		InvokeRepeating ("barset", 0.1f, 0.1f);
	}

	public void barset ()
	{
		FillBar.fillAmount += incrementvalue;
	}

	IEnumerator waitforchange ()
	{
		yield return new WaitForSeconds (2f);
		// MainMenu loads after 2 s, whether or not the bar is full.
		SceneManager.LoadScene ("MainMenu");
	}

	IEnumerator LoadDLCFromCache (string gp)
	{

		UnityEngine.Debug.Log("Call2 "+gameObject.name );

		sceneNames.Clear ();

		// Unload(true) also destroys objects loaded from the previous bundle, so the list of scene
		// paths is rebuilt below.
		if(assetBundle!=null)
		{
		assetBundle.Unload(true);
		}
		UnityEngine.Debug.Log("Unload karo" );

		// This request fetches the manifest bundle, which holds the current hash of every bundle
		// on the server.
		WWW HKeyAssetBundle = new WWW (APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_STRING);

		while (!HKeyAssetBundle.isDone) {

			// If the network drops while waiting, falls back to the cached copy matching the
			// stored hash instead of waiting for the request.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				WWW temp = WWW.LoadFromCacheOrDownload (APPCONSTANTS.SERVER_URL + gp, Hash128.Parse (PlayerPrefs.GetString (APPCONSTANTS.AS_BUNDLE_HASH + KEY)));
				yield return temp;
				if (temp.assetBundle == null) {
					ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
					downloadProgressPanel.SetActive (false);
					Debug.Log ("IN LOAD DLC FROM CACHE METHOD :::: " + this.gameObject.name);
					EnableDownloadButton ();
					StartCoroutine (DisableInternetPanel (gp));
					yield break;
				} else {
					// The cached bundle is used as is; no version check is made on this offline
					// path.
					assetBundle = temp.assetBundle;
					sceneNames.AddRange (assetBundle.GetAllScenePaths ());
						
					DisableDownloadButton ();

					downloadProgressPanel.SetActive (false);
					NewCategoryUnlockCalling ();
					yield break;
				}
					
					

			} else {
					
				yield return null;
			}
				
		}

		// Reached once the manifest request finishes; an error is treated like being offline and
		// leads to a retry.
		if (!string.IsNullOrEmpty (HKeyAssetBundle.error)) {
			ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
			downloadProgressPanel.SetActive (false);
			EnableDownloadButton ();
			StartCoroutine (DisableInternetPanel (gp));
			yield break;
		}

		UnityEngine.Debug.Log("MASLA : "+gameObject.name );
			
		UnityEngine.AssetBundleManifest HKeyAssetBundleManifest = HKeyAssetBundle.assetBundle.LoadAsset (APPCONSTANTS.AS_BUNDLE_MANIFEST_STRING) as AssetBundleManifest;
			
		Hash128 assetBundleHash = HKeyAssetBundleManifest.GetAssetBundleHash (gp);
			
		// Unload(false) frees the manifest bundle but keeps the already loaded manifest object
		// usable.
		HKeyAssetBundle.assetBundle.Unload (false);
		HKeyAssetBundle.Dispose ();
			
		UnityEngine.Debug.Log("OyeOye : " + assetBundleHash);
		UnityEngine.Debug.Log("Hash128 : " + UnityEngine.Hash128.Parse (PlayerPrefs.GetString (APPCONSTANTS.AS_BUNDLE_HASH + KEY)));
		// A mismatch means the server has a newer build of this bundle, or no hash was ever stored
		// for KEY.
		if (!assetBundleHash.Equals (UnityEngine.Hash128.Parse (PlayerPrefs.GetString (APPCONSTANTS.AS_BUNDLE_HASH + KEY)))) {
			UnityEngine.Debug.Log("Oye");
			ShowText.text = APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE;
			Debug.Log ("In Complete Comment Card 111::: " + this.gameObject.name);
			EnableDownloadButton ();
			WWW temp = new WWW (APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_VERSION_FILE_NAME_JSON);
			yield return temp;
			string post = temp.text;
			UnityEngine.Debug.Log("Post: " + post);
			JSONNode Json = JSON.Parse (post);

			if (!string.IsNullOrEmpty (temp.error)) { 
				// in case of error
				UnityEngine.Debug.Log (temp.error);
			} else {
				// in case of successful download
				UnityEngine.Debug.Log (KEY + " Version No: " + Json[KEY].Value.ToString());
				UnityEngine.Debug.Log ("Local Version No: " + LocalVersionNo);
				UnityEngine.Debug.Log ("Check: " + !Json[KEY].Value.ToString().Equals(LocalVersionNo));
				// A differing version with no local hash stops here and shows the update message;
				// with a local hash the flow falls through to download.
				if (!Json[KEY].Value.ToString().Equals(LocalVersionNo)) {
					if (UnityEngine.PlayerPrefs.GetString (APPCONSTANTS.AS_BUNDLE_HASH + KEY, APPCONSTANTS.AS_BUNDLE_HASH_DEF_VAL).Equals (APPCONSTANTS.AS_BUNDLE_HASH_DEF_VAL)) {
						//When asset bundle doesn't exists in local storage but required to download due to engine version changed
						ShowText.text = APPCONSTANTS.NOT_COMPATIBLE_ASSET_BUNDLE_AVAILABLE;
						UnityEngine.Debug.Log("ffff");
						yield break;
					} else {
						//When an older version of asset bundle still exists in local storage but new version of asset bundle is not supported that's why required to download
						UnityEngine.Debug.Log("rrrrr");
						UnityEngine.Debug.Log("qqqqq");
					}
				}
				UnityEngine.Debug.Log("q1" );
			}
			UnityEngine.Debug.Log("q2" );
		}
		UnityEngine.Debug.Log("q3" );
			
		UnityEngine.Debug.Log("Dev :" + assetBundleHash);
		// The cache is keyed by hash, so an unchanged hash reuses the stored copy without
		// downloading.
		WWW www = WWW.LoadFromCacheOrDownload (APPCONSTANTS.SERVER_URL + gp, assetBundleHash);
		// The hash is saved before the download finishes, so later offline fallbacks look for this
		// new version.
		PlayerPrefs.SetString (APPCONSTANTS.AS_BUNDLE_HASH + KEY, assetBundleHash.ToString ());
		DisableDownloadButton ();

		downloadProgressPanel.SetActive (true);
		underConstructionBtn.interactable = false;
		ShowText.text = APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE;
		while (!www.isDone) {

			FillBar.fillAmount = www.progress;
			progressTxt.text = ((int)(www.progress * 100.0f)) + "%";
			// Connectivity is checked every frame; losing it abandons this download and schedules
			// a retry.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
				StartCoroutine (DisableInternetPanel (gp));
				downloadProgressPanel.SetActive (false);
				Debug.Log ("In Complete Comment Card22222:::: " + this.gameObject.name);
				EnableDownloadButton ();
				yield break;
			} else {
					
				yield return null;
			}
				
		}

		if (!string.IsNullOrEmpty (www.error)) {
			ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
			StartCoroutine (DisableInternetPanel (gp));
			downloadProgressPanel.SetActive (false);
			EnableDownloadButton ();
			yield break;
		}
			
		assetBundle = www.assetBundle;
		UnityEngine.Debug.Log("Count: " + sceneNames.Count);
		UnityEngine.Debug.Log("Devhhgg :" + assetBundleHash);

		// Scene paths from the newly loaded bundle are collected after sceneNames was cleared at
		// the start.
		sceneNames.AddRange (assetBundle.GetAllScenePaths ());
			
		for (int i = 0; i < sceneNames.Count; i++) {
				
			Debug.Log (" scene name :" + i + "-->>" + sceneNames [i]);
		}
		UnityEngine.Debug.Log("Devhh :" + assetBundleHash);
		ShowText.text = string.Empty;
		DisableDownloadButton ();
		downloadProgressPanel.SetActive (false);
		NewCategoryUnlockCalling ();

		// Only a download whose gp equals KEY sets the flag that makes Start recheck the bundle
		// later.
		if (gp == KEY && PlayerPrefs.GetInt (KEY) == 0) {
			PlayerPrefs.SetInt (KEY, 1);
			Debug.Log ("KEYYY: " + PlayerPrefs.GetInt (KEY)+"---"+this.gameObject.name);
		}
	}

	/// <summary>
	/// Every failure path comes here, so attempts repeat every 2 s until one succeeds.
	/// </summary>
	IEnumerator DisableInternetPanel (string gp)
	{
		yield return new WaitForSeconds (2);
		StartCoroutine (LoadDLCFromCache (gp));
	}

	public void DownloadAsset (string gp)
	{
            LoadDLCButton (gp);
	}

	public void CheckStatus (string gp)
	{
		LoadDLCButton (gp);
	}

	/// <summary>
	/// Also locks the under-construction button and hides the cards-needed background, which
	/// DisableDownloadButton does not restore.
	/// </summary>
	public void EnableDownloadButton ()
	{
		downloadBtn.interactable = true;
		downloadImg.enabled = true;
		underConstructionBtn.interactable = false;
		chefPop.SetActive (true);
		cardsNeededBG.SetActive(false);
	}

	public void DisableDownloadButton ()
	{
		downloadBtn.interactable = false;
		downloadImg.enabled = false;
		chefPop.SetActive (false);
	}

	public void NewCategoryUnlockCalling ()
	{
		_NewCategoryUnlock.CheckForCategoryUnlock ();
		_NewCategoryUnlock.UpdateTextAndLoadLevels ();
		StartCoroutine (IE_LoadingScreenDelay ());
		// Cleared right after the delay coroutine starts; the coroutine does not read this value.
		MyConstants.ASSET_LOADING_SCREEN = string.Empty;
	}

	IEnumerator IE_LoadingScreenDelay ()
	{
		// After 5 s, hides whichever full-screen category loading image is still active.
		yield return new WaitForSeconds (5f);
		if (DonutLoadingFull.activeInHierarchy) {
			DonutLoadingFull.SetActive (false);
			Debug.Log ("Loading Screen Disabled ");
		}

		if (BurgerLoadingFull.activeInHierarchy) {
			BurgerLoadingFull.SetActive (false);
			Debug.Log ("Loading Screen Disabled ");
		}

		if (BreakfastLoadingFull.activeInHierarchy) {
			BreakfastLoadingFull.SetActive (false);
			Debug.Log ("Loading Screen Disabled ");
		}
		if (SteakLoadingFull.activeInHierarchy) {
		    SteakLoadingFull.SetActive (false);
		    Debug.Log ("Loading Screen Disabled ");
		}
	}

	void OnDestroy ()
	{
	}
}
