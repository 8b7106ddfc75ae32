/*
 * Keeps one ad helper alive across scene loads and stores it in the static _ads field once Start
 * runs. Its methods ask the ad SDK singleton to show an interstitial or rewarded placement, each
 * by a fixed index passed through unchanged. The success and fail placements are skipped until the
 * player's current level passes 5.
 */
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController _ads;
	public static string videoResult = string.Empty;


	void Awake()
	{
        DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
        if (Input.GetKey(KeyCode.Escape))
        {
        }
	}

	// Use this for initialization
	void Start ()
	{
        // Start runs after every Awake, so code that reads _ads during Awake still sees null.
        _ads = this;
	}

    public void SHOW_MAINMENU_AD()
    {
		ConsoliAds.Instance.ShowInterstitial(7);
    }

    public void SHOW_LOADING_1_AD()
    {

    }

    public void SHOW_LOADING_2_AD()
    {

    }

	public void SHOW_ON_PAUSE_AD()
	{
		ConsoliAds.Instance.ShowInterstitial(3);
	}

    public void SHOW_ON_SUCCESS()
    {
        // Level 5 and below show nothing here; level 6 and above show the ad.
        if (CurrencyController.Instance.CurrentLevel > 5)
        {
            Debug.Log("Show AdMob On Success");
			ConsoliAds.Instance.ShowInterstitial (4);
        }
    }

    public void SHOW_ON_FAIL()
    {
        if (CurrencyController.Instance.CurrentLevel > 5)
        {
            Debug.Log("Show AdMob On Fail");
			ConsoliAds.Instance.ShowInterstitial (5);
        }
    }


    public void SHOW_REWARDED()
	{
		ConsoliAds.Instance.ShowRewardedVideo(2);  
	}

    public void SHOW_ON_EXIT()
    {
        
    }
}
