/*
 * Runs the event level-selection screen. On Start it seeds and loads the event currency and
 * hearts, unlocks the current event level, marks earlier levels completed, scrolls the map to it
 * and starts polling for a rewarded ad. Clicking a level copies that level's targets from
 * LevelManager into the static MyConstants fields and opens the target popup; Play then shows a
 * loading screen and hands the scene change to Loading. A rewarded ad carries its purpose in the
 * static videoResult tag, which is set before the ad and read by the result callback to grant a
 * spoon or a heart. Other methods open and close popups through PopupAnimation, refresh labels
 * from CurrencyController, and play the event-complete fireworks and boost reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using ConsoliPlayTemplateProject;
using Firebase.Analytics;
using UnityEngine.Analytics;

/// <summary>
/// Reached as EventSelectionManager.Instance, including from its own callbacks; nearly all public
/// fields are scene references and only hold values once assigned in the Inspector.
/// </summary>
public class EventSelectionManager : Singleton<EventSelectionManager>
{
    public GameObject LevelsRoot;
    public GameObject OutOfHeartsPanel;
    public GameObject ShopPanel;
    public GameObject ToNYLoadingScreenPanel;

    public Text coinText;
    public Text spoonText;
    /// <summary>
    /// Each of these boosts has a shop label and a target-popup label, and UpdateBoostText writes
    /// the same CurrencyController count to both.
    /// </summary>
    public Text BurnPrrofQtyTxtShop;
    public Text BurnPrrofQtyTxtTarget;
    public Text PriceDoublerQtyTxtShop;
    public Text PriceDoublerQtyTxtTarget;
    public Text InstaCookQtyTxtShop;
    public Text InstaCookQtyTxtTarget;
    public Text AddCustomerTxtShop;
    public Text AddTimerTxtShop;
    public Text DazzlerTxtShop;

    public GameObject LevelPopup;
    public Sprite[] goalFirstBoxSprites;
    public Image targetImg;
    public GameObject NoTrashGO;
    public GameObject DontBurnFood;
    public GameObject TimerGO;
    public GameObject DontLooseCustomerGO;
    public GameObject TrargetsPanel;
    public GameObject FindAJobPanel;
    public GameObject CloseButtonGO;

    public Text inAppTxt;
    [Space]
    [Header("Notify Achievement")]
    public GameObject AchievementNotificationPanel;
    public Text headerText, achievementText;
    public ParticleSystem fireworks;
    public Animator achNotificationAnimator;
    public Button transButton;
    public GameObject notifyPopup;


    //for level
    [Space]
    public GameObject levelNoText;
    [SerializeField]
    private int levelNo;
    /// <summary>
    /// The setter also rewrites the on-screen label, so setting 7 shows "Level 7"; reading it only
    /// returns the stored value.
    /// </summary>
    public int LevelNo
    {
        get
        {
            return levelNo;
        }

        set
        {
            levelNo = value;
            levelNoText.GetComponent<Text>().text = "Level " + value;
        }
    }


    [SerializeField]
    private int levelType;
    public int LevelType
    {
        get
        {
            return levelType;
        }

        set
        {
            levelType = value;
        }
    }

    public Text goalText;
    [SerializeField]
    private int goal;
    /// <summary>
    /// As with LevelNo, the setter keeps goalText in step with the stored value.
    /// </summary>
    public int Goal
    {
        get
        {
            return goal;
        }
        set
        {
            goal = value;
            goalText.text = value.ToString();
        }
    }

    public GameObject RewardedGO;
    public Text rewardedTestTxt;
    public GameObject addGemsRewardedBG;
    public GameObject addLifeRewardedBG;
    public GameObject NoVideoAvailableBG;

    /// <summary>
    /// Remembers which rewarded popup was opened last, so RewardedPopUpYesClicked can scale that
    /// same popup out.
    /// </summary>
    GameObject rewardedPopUpShown;
    public GameObject inAppSuccessfullBG;

    public Text hadGemsTxt, purchasedGemsTxt, totalGemsTxt;
    public Button purchaseOkBtn;
    public int time;

    public GameObject giftBox1, giftBox2, giftBox3;
    public Button playBtn, closeBtn;
    public Sprite levelCompletedSPR;

    public GameObject[] levelPopUpCardImages;

    public Button eventCompleteCollectBtn;
    public GameObject eventCompletePopUp;
    /// <summary>
    /// Static, so it outlives this screen; SetUpScreen redraws the locked and completed level
    /// buttons for any value except "false", including this initial "empty".
    /// </summary>
    public static string isLevelFailed = "empty";

    /// <summary>
    /// Static tag naming the reward a pending ad should grant ("rewardSpoons" or "rewardEnergy");
    /// the reward paths clear it after granting, so one ad grants once.
    /// </summary>
    public static string videoResult = string.Empty;

    public float tempf = 1;
    public float factor = 3;
    [Header("Snap Scroll Rect")]
    public ScrollRect scroll;
    /// <summary>
    /// Used both as the loop bound over level buttons in SetUpScreen and as the divisor that turns
    /// a level number into a scroll position.
    /// </summary>
    public float TotalLevels = 110;


    [Header("Target Description")]
    private bool isGoalDescriptionShown = false;
    [Header("Target Description")]
    private bool isConstraintDescriptionShown = false;
    public GameObject goalsTargetGO;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {


        // Both analytics services get a start event here, paired with the end events sent in
        // ActiveLoading.
        Analytics.CustomEvent("SelectionScreenStarted", null);
        FirebaseAnalytics.LogEvent("SelectionScreen", "SelectionScreenPanel", "Start");

        SoundController.Instance.EnableBgMusic();

        // Resets the time scale, because the Time.timeScale value a scene leaves behind carries
        // into the next scene.
        Time.timeScale = 1.0f;

        // SetUpScreen must run before SnapScrollRect, because it loads CurrentLevelChristmas,
        // which the snap uses.
        SetUpScreen();

        // First check after 1 s, then every 3 s until an ad is ready.
        InvokeRepeating("CheckRewardedAvailibility", 1f, 3f);
        SnapScrollRect();





    }



    IEnumerator StopParticles()
    {
        // Fireworks run for 3.1 s; then music goes back to the saved volume, undoing the reduction
        // made in EventCompleted.
        yield return new WaitForSeconds(3.1f);
        fireworks.Stop();

        SoundController.Instance.FireworkSoundStop();
        SoundController.Instance.SetVolume(PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME));

    }
    /// <summary>
    /// This is polled every 3 seconds from Start and after each ad request. Polling stops on the
    /// first ready ad, and the rewarded button stays shown until the next request.
    /// </summary>
    public void CheckRewardedAvailibility()
    {

        Debug.Log("Reward : " + Advertisement.IsReady());
        if (Advertisement.IsReady())
        {
            CancelInvoke("CheckRewardedAvailibility");
            RewardedGO.SetActive(true);
            rewardedTestTxt.text = "Rewarded Video Button Enabled";
        }
    }

    //rewarded pop up functions
    public void ShowAddGemRewarded()
    {
        // The popup root stays active; only its first child is animated in, and the close methods
        // animate the same child out.
        rewardedPopUpShown = addGemsRewardedBG;
        PopupAnimation.Instance.PopUpMoveIn(addGemsRewardedBG.transform.GetChild(0).gameObject);
    }

    public void ShowAddLifeRewarded()
    {
        rewardedPopUpShown = addLifeRewardedBG;
        PopupAnimation.Instance.PopUpMoveIn(addLifeRewardedBG.transform.GetChild(0).gameObject);
    }

    public void RewardedPopUpCloseClicked(GameObject obj)
    {
        // Close plays the jelly animation on the button before scaling out, while No scales out
        // straight away.
        obj.transform.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);
    }

    public void RewardedPopUpNoClicked(GameObject obj)
    {
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);
    }

    public void RewardedPopUpYesClicked(string videoResultSTR)
    {
        SHOW_REWARDED(videoResultSTR);
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", rewardedPopUpShown.transform.GetChild(0).gameObject);
    }

    public void SHOW_REWARDED(string videoResultSTR)
    {
        // The tag must be stored before the ad starts, because the result callback reads it only
        // after the ad ends.
        videoResult = videoResultSTR;
        Debug.Log("Video Result :::" + videoResult);
        ShowAd_Time();
        // The rewarded button is hidden once an ad is requested, whether or not one is shown. The
        // polling, started again here, shows it once the next ad is ready.
        RewardedGO.SetActive(false);
        CancelInvoke("CheckRewardedAvailibility");
        InvokeRepeating("CheckRewardedAvailibility", 1f, 3f);

    }

    public void ShowAd_Time()
    {
        // The readiness check and Show both use this placement name, and the result goes to
        // AdCallbackhanler_time.
        string placement = "rewardedVideo";
        Debug.Log("rewardedvideo");
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler_time;

        if (Advertisement.IsReady(placement))
        {
            Advertisement.Show(placement, options);
        }
        else
        {
            // With no ad ready, the "no video" popup comes in after 1 s and no reward is granted;
            // videoResult stays set.
            StartCoroutine(Notavail_time());
        }
    }

    IEnumerator Notavail_time()
    {
        yield return new WaitForSeconds(1f);
        PopupAnimation.Instance.PopUpMoveIn(NoVideoAvailableBG.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Only Finished grants anything; what it grants is chosen by the videoResult tag set in
    /// SHOW_REWARDED.
    /// </summary>
    void AdCallbackhanler_time(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                if (videoResult == "rewardSpoons")
                {
                    videoResult = string.Empty;

                    // One spoon per finished ad; the label is refreshed right away.
                    CurrencyController.Instance.AddSpoons(1, true);

                    EventSelectionManager.Instance.UpdateSpoonsText();
                }
                else if (videoResult == "rewardEnergy" && PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
                {
                    // Energy is granted only below the 5-heart cap; at the cap the tag is left set
                    // and nothing is added.
                    videoResult = string.Empty;
                    CurrencyController.Instance.SaveCurrency();
                    CurrencyController.Instance.AddLife();
                    // Lights the heart icon for the life just added: going from 3 to 4 hearts
                    // turns on hearts[3], the fourth icon.
                    HeartsController.Instance.hearts[PlayerPrefs.GetInt(MyConstants.HEARTS) - 1].SetActive(true);

                    // A full set of 5 hearts shows "00:00" on the refill countdown.
                    if (PlayerPrefs.GetInt(MyConstants.HEARTS) >= 5)
                    {
                        HeartsController.Instance.timeText.text = "00:00";
                    }
                }
                Debug.Log("Ad Finished. Rewarding player...");

                break;
            // Skipped and Failed only log, so videoResult keeps its tag until the next request
            // overwrites it.
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");

                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");

                break;
        }
    }
    public void InAppSuccessfullPopUpNoClicked(GameObject obj)
    {
        // The OK button is disabled so repeated taps cannot start more gem animations;
        // BringInAppSuccessfullPopUp turns it back on.
        purchaseOkBtn.interactable = false;
        StartCoroutine(IE_AnimateGem(obj.transform.GetChild(0).gameObject));

        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);
    }

    public void BringInAppSuccessfullPopUp(int previousGems, int purchasedGems)
    {

        hadGemsTxt.text = "Previous Gems : " + previousGems;
        purchasedGemsTxt.text = "Purchased Gems : " + purchasedGems;
        // The total is worked out here, e.g. 40 previous plus 100 purchased shows "Total Gems :
        // 140".
        totalGemsTxt.text = "Total Gems : " + (previousGems + purchasedGems);
        purchaseOkBtn.interactable = true;

        PopupAnimation.Instance.PopUpMoveIn(inAppSuccessfullBG.transform.GetChild(0).gameObject);

    }

    IEnumerator IE_AnimateGem(GameObject takeRewardGO)
    {
        // A copy of the gem icon is spawned on the shared canvas 168 units below the popup, then
        // tweened to the top-bar gem position offset by (-45, 298).
        Transform gemGO = Instantiate(AchievementManager.Instance.GemGO.transform, AchievementManager.Instance.GemGOCanvasParent.transform);
        Vector3 gemPosAdd = AchievementManager.Instance.TopBarGemGO.transform.localPosition + new Vector3(-45f, 298f, 0f);
        gemGO.transform.localPosition = (takeRewardGO.transform.localPosition) + new Vector3(0, -168f, 0f);

        // ignoretimescale keeps the tween moving even if the time scale is changed while it runs.
        iTween.MoveTo(gemGO.gameObject, iTween.Hash("position", (gemPosAdd), "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true, "ignoretimescale", true));
        yield return new WaitForSeconds(0.6f);

        // The copy is destroyed after 0.6 s, then the spoon counter is refreshed.
        Destroy(gemGO.gameObject);
        EventSelectionManager.Instance.UpdateSpoonsText();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape acts like the home button and leaves through the ToNYLoadingScreenPanel
            // loading screen.
            HomeClick();
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            videoResult = "rewardSpoons";
            GetAdReward("rewardSpoons");
        }

        if (Input.GetKeyUp(KeyCode.E))
        {

            videoResult = "rewardEnergy";
            GetAdReward("rewardEnergy");
        }
    }
    /// <summary>
    /// Grants a reward only when the stored videoResult matches the requested one, then clears it
    /// so a second call grants nothing; energy still honours the 5-heart cap.
    /// </summary>
    public void GetAdReward(string videoResultSTR)
    {
        if (videoResult == videoResultSTR && videoResultSTR == "rewardSpoons")
        {

            videoResult = string.Empty;

            CurrencyController.Instance.AddSpoons(1, true);

            EventSelectionManager.Instance.UpdateSpoonsText();
        }
        else if (videoResult == videoResultSTR && videoResultSTR == "rewardEnergy" && PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
        {

            videoResult = string.Empty;
            CurrencyController.Instance.AddLife();
            CurrencyController.Instance.SaveCurrency();
            if (PlayerPrefs.GetInt(MyConstants.HEARTS) >= 5)
            {
                HeartsController.Instance.timeText.text = "00:00";
            }
        }


    }

    public void LevelClicked(ValentineLevel _level)
    {
        // Checkpoints are set before the heart check, so this runs even when the player has no
        // hearts.
        CheckPointController.Instance.SetCheckPoints();
        SoundController.Instance.TapSound();

        // At least one heart is needed to open a level; otherwise only the out-of-hearts panel
        // comes in.
        if (PlayerPrefs.GetInt(MyConstants.HEARTS) > 0)
        {
            // Level IDs start at 1 while LevelManager.levels starts at 0, hence the LEVEL_NO - 1
            // index below.
            MyConstants.LEVEL_NO = _level.LevelID;
            LevelNo = MyConstants.LEVEL_NO;
            MyConstants.CATEGORY = _level.LevelCategory;
            // Event levels have only sub-level 0 and are never bonus levels, whatever New York set.
            MyConstants.SUB_LEVEL_NO = 0;
            BonusLevelController.Instance.isBonusLevel = false;
            if (MyConstants.SUB_LEVEL_NO < 3)
            {
                targetImg.gameObject.transform.parent.gameObject.SetActive(true);
                // Every target field comes from the same sub-level entry, levels[LEVEL_NO -
                // 1].subLevel[0]; level 5, for example, reads levels[4].subLevel[0].
                MyConstants.TargetTypeProgressUpdateEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeProgressUpdateEnum;
                MyConstants.TargetTypeEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeEnum;
                MyConstants.TargetTypeConstraintsEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeContraintsEnum;
                MyConstants.TargetTypeTimerEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeTimerEnum;
                MyConstants.DIFFICULTY = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].difficultyLevel.ToString();
                MyConstants.IS_CUSTOMER_OR_TIMER = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].isCustomerOrTimer;
                MyConstants.GOAL = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].goals;
                // Goes through the Goal property so the popup's goal label shows the new target.
                Goal = MyConstants.GOAL;
                MyConstants.COUNT_DOWN = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].countDown;

                Debug.Log("LEVEL_NO " + MyConstants.LEVEL_NO);
                // SetPopupUI reads MyConstants.TargetTypeEnum, so it has to come after the
                // assignments above.
                SetPopupUI();
                TrargetsPanel.SetActive(true);
                FindAJobPanel.SetActive(false);

                PopupAnimation.Instance.PopUpMoveIn(LevelPopup.transform.GetChild(0).gameObject);
            }
            else
            {
                TrargetsPanel.SetActive(false);
                FindAJobPanel.SetActive(true);
                PopupAnimation.Instance.PopUpMoveIn(LevelPopup.transform.GetChild(0).gameObject);
            }
        }
        else
        {
            PopupAnimation.Instance.PopUpMoveIn(OutOfHeartsPanel);
        }
    }

    /// <summary>
    /// Marks the boost tutorial for level 11, 24 or 41 as seen the first time that level is
    /// reached; the else-if chain sets at most one flag per call, and once set a flag is not
    /// cleared here.
    /// </summary>
    public void DisableBoostIfAlreadyPlayedWithIt()
    {
        if (MyConstants.LEVEL_NO == 11 && !MyUtils.GetBool("BurnProofTutorial"))
        {
            MyUtils.SetBool("BurnProofTutorial", true);

        }
        else if (MyConstants.LEVEL_NO == 24 && !MyUtils.GetBool("PriceDoublerTutorial"))
        {
            MyUtils.SetBool("PriceDoublerTutorial", true);

        }
        else if (MyConstants.LEVEL_NO == 41 && !MyUtils.GetBool("InstaCookTutorial"))
        {
            MyUtils.SetBool("InstaCookTutorial", true);
        }
    }

    /// <summary>
    /// Shows the boost tutorial's fill image one second after it starts.
    /// </summary>
    IEnumerator IE_EnableBoostTutorialFillImg(EnableBoostTutorialSelection BoostTutorialPanelGO)
    {
        yield return new WaitForSeconds(1f);
        BoostTutorialPanelGO.fillImage.SetActive(true);
    }

    public void CheckForUpgradeEnable()
    {

    }

    /// <summary>
    /// Builds the level map from saved progress. On first run it seeds the event currency, then
    /// loads currency and hearts, lights one icon per heart, unlocks the current level and locks
    /// the rest.
    /// </summary>
    public void SetUpScreen()
    {
        Debug.Log("LEVEL_NO 123" + MyConstants.LEVEL_NO);
        if (CurrencyController.Instance != null)
        {
            Debug.Log("SetVirtualCurrency ::: " + PlayerPrefs.GetInt("SetVirtualCurrency"));
        }
        // The flag key is set to 1 on first entry, so the seeding below (level 1, no coins,
        // checkpoint 0) happens once per saved profile.
        if (PlayerPrefs.GetInt("SetVirtualCurrencyChristmas") == 0)
        {
            PlayerPrefs.SetInt("SetVirtualCurrencyChristmas", 1);
            CurrencyController.Instance.CurrentLevelChristmas = 1;
            CurrencyController.Instance.CoinsChristmas = 0;
            CurrencyController.Instance.EventCheckPoint = 0;
            CurrencyController.Instance.SaveCurrency();
        }

        // Loading comes after the seeding save, so a first run reads back the values just written.
        CurrencyController.Instance.LoadCurrency();
        CurrencyController.Instance.LoadHearts();

        Debug.Log("CurrentLevelChristmas -> " + CurrencyController.Instance.CurrentLevelChristmas);
        Debug.Log("CHECK POINT VAL ::: " + CurrencyController.Instance.EventCheckPoint);

        Debug.Log("PlayerPrefs.GetInt(MyConstants.HEARTS" + PlayerPrefs.GetInt(MyConstants.HEARTS));
        // Hearts 0..HEARTS-1 are switched on; with 3 hearts, icons 0, 1 and 2 light up.
        for (int i = 0; i < PlayerPrefs.GetInt(MyConstants.HEARTS); i++)
        {
            Debug.Log("-------IIIIIII>>>>>>>" + i);
            HeartsController.Instance.hearts[i].SetActive(true);
        }

        // CurrentLevelChristmas counts from 1 and child indices from 0, so level 4 is child 3; its
        // button is made interactable and its Animator enabled.
        if (LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevelChristmas - 1).transform.GetChild(0).GetComponent<Button>())
        {
            LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevelChristmas - 1).transform.GetChild(0).GetComponent<Button>().interactable = true;
        }

        if (LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevelChristmas - 1).GetComponent<Animator>())
        {
            LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevelChristmas - 1).GetComponent<Animator>().enabled = true;
        }
        LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevelChristmas - 1).GetComponent<Animator>().enabled = true;

        // When the flag is exactly "false" the loops are skipped and the buttons keep their scene
        // state.
        if (isLevelFailed != "false")
        {
            Debug.Log("Level failed is not false>>>> " + CurrencyController.Instance.CurrentLevelChristmas);

            // Levels before the current one get the completed sprite and cannot be clicked; with
            // current level 4, children 0 to 2 are marked.
            for (int i = 0; i < CurrencyController.Instance.CurrentLevelChristmas - 1; i++)
            {

                Debug.Log("I>>>> " + i);
                LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.None;
                LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Button>().interactable = false;
                LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Image>().sprite = levelCompletedSPR;
            }
            // Levels after the current one stay locked but keep sprite-swap transitions; with
            // level 4 and 110 levels, children 4 to 109.
            for (int i = CurrencyController.Instance.CurrentLevelChristmas; i < TotalLevels; i++)
            {
                LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
                LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Button>().interactable = false;
            }
        }

        Debug.Log("LEVEL_NO 456" + MyConstants.LEVEL_NO);
        // The currency is saved and loaded again before both counters are refreshed.
        CurrencyController.Instance.SaveCurrency();
        CurrencyController.Instance.LoadCurrency();
        UpdateCoinsText();
        UpdateSpoonsText();




    }



    public void ClosePopup(GameObject obj)
    {
        // The jelly trigger plays on the shared close button, and it is LevelPopup, not the passed
        // object, that scales out.
        CloseButtonGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", LevelPopup.transform.GetChild(0).gameObject);
        StartCoroutine(DisableGOonClosePopup());

    }

    IEnumerator DisableGOonClosePopup()
    {
        // The four constraint indicators are hidden after 0.9 s, once the scale-out has had time
        // to play.
        yield return new WaitForSeconds(0.9f);
        NoTrashGO.SetActive(false);
        TimerGO.SetActive(false);
        DontLooseCustomerGO.SetActive(false);
        DontBurnFood.SetActive(false);
    }

    public void PlayClicked()
    {
        SoundController.Instance.TapSound();
        // ActiveLoading runs 0.3 s after the tap sound starts.
        Invoke("ActiveLoading", 0.3f);

    }

    public void ActiveLoading()
    {
        // The loading screen is shown before Loading.ChangeScene is called, then both analytics
        // services log the end of the screen.
        ChristmasLoadingScreen.SetActive(true);
        Loading.Instance.ChangeScene();

        Analytics.CustomEvent("SelectionScreenEnd", null);
        FirebaseAnalytics.LogEvent("SelectionScreen", "SelectionScreenPanel", "End");
    }


    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(5f);
        if (MyConstants.CATEGORY == "Donut" || BonusLevelController.Instance.isBonusLevel)
        {
            SceneManager.LoadScene("DonutGamePlay");
        }
        else if (MyConstants.CATEGORY == "Steak")
        {
            SceneManager.LoadScene("SteakGamePlay");
        }
        else if (MyConstants.CATEGORY == "Burger")
        {
            SceneManager.LoadScene("BurgerGamePlay");
        }

    }

    public void UpdateCoinsText()
    {
        // Shows the event coin balance (CoinsChristmas), not another coin count.
        coinText.text = CurrencyController.Instance.CoinsChristmas + "";
    }

    public void UpdateSpoonsText()
    {
        // Also called after ads, gem animations and the event reward, so the spoon label follows
        // CurrencyController.Spoons.
        spoonText.text = CurrencyController.Instance.Spoons + "";
    }

    public void UpdateBoostText()
    {
        BurnPrrofQtyTxtShop.text = CurrencyController.Instance.BurnProoferCount + "";
        BurnPrrofQtyTxtTarget.text = CurrencyController.Instance.BurnProoferCount + "";

        PriceDoublerQtyTxtShop.text = CurrencyController.Instance.PriceDoublerCount + "";
        PriceDoublerQtyTxtTarget.text = CurrencyController.Instance.PriceDoublerCount + "";

        InstaCookQtyTxtShop.text = CurrencyController.Instance.InstaCookCount + "";
        InstaCookQtyTxtTarget.text = CurrencyController.Instance.InstaCookCount + "";
    }

    public void UpdateInGameBoostText()
    {
        AddCustomerTxtShop.text = CurrencyController.Instance.ExtraCustomerCount + "";
        AddTimerTxtShop.text = CurrencyController.Instance.ExtraTimerCount + "";
        DazzlerTxtShop.text = CurrencyController.Instance.DazzlerCount + "";
    }

    public void PopupEnable(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void PopupDisable(GameObject obj)
    {
        // Unlike the other close helpers, this scales out the passed object itself rather than its
        // first child.
        obj.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", obj);
    }

    public void EventCompleted()
    {
        // Music is held at no more than 0.2 while fireworks play: a saved 0.8 plays at 0.2, while
        // a saved 0.1 stays 0.1.
        if (PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME) < 0.2f)
        {
            SoundController.Instance.SetVolume(PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME));
        }
        else
        {
            SoundController.Instance.SetVolume(0.2f);
        }
        SoundController.Instance.FireworkSound();
        fireworks.Play();
        // StopParticles ends the effect and restores the saved volume after 3.1 s.
        StartCoroutine(StopParticles());
    }

    public void EventCompletedCollectClick()
    {
        // The button is disabled so the reward below is granted only once per tap sequence.
        eventCompleteCollectBtn.interactable = false;
        StartCoroutine(IE_CloseEventCompletePop());
    }

    IEnumerator IE_CloseEventCompletePop()
    {
        // A zero-second wait still yields once, so the reward runs on a later frame than the
        // click.
        yield return new WaitForSeconds(0f);

        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", eventCompletePopUp.transform.GetChild(0).gameObject);


        // One of each of the six boosts is added, then a single SaveCurrency stores them all.
        CurrencyController.Instance.AddBurnProoferBoost(1, false);
        CurrencyController.Instance.AddPriceDoublerBoost(1, false);
        CurrencyController.Instance.AddInstaCookBoost(1, false);

        CurrencyController.Instance.AddExtraCustomerBoost(1, false);
        CurrencyController.Instance.AddExtraTimerBoost(1, false);
        CurrencyController.Instance.AddDazzlerBoost(1, false);
        CurrencyController.Instance.SaveCurrency();

        // All three label groups are refreshed so the shop and target popups show the new counts.
        UpdateSpoonsText();
        UpdateBoostText();
        UpdateInGameBoostText();
    }

    public void SetPopupUI()
    {
        // Context lays out the target popup for the current target type, which LevelClicked stores
        // first.
        Context.SetUI(MyConstants.TargetTypeEnum);
    }

    public GameObject ChristmasLoadingScreen;
    public void ShopClicked()
    {

        ShopPanel.SetActive(true);
    }

    public void ShopClosed()
    {
        ShopPanel.SetActive(false);
    }

    private void SnapScrollRect()
    {
        if (CurrencyController.Instance.CurrentLevelChristmas > 5)
        {
            // The snap only happens past level 5. The position is (current level minus that
            // level's SnapFactor) divided by TotalLevels; level 20 with SnapFactor 3 and 110
            // levels gives 17/110 ≈ 0.155.
            float normalizePosition = (CurrencyController.Instance.CurrentLevelChristmas - LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevelChristmas - 1).GetChild(0).GetComponent<ValentineLevel>().SnapFactor) / (TotalLevels);
            Debug.Log("GetSiblingIndex :" + (CurrencyController.Instance.CurrentLevelChristmas - 5));
            Debug.Log("normalizePosition :" + normalizePosition);
            Debug.Log("childCount :" + scroll.content.Find("Levels").transform.childCount);

            // A horizontal normalized position runs from 0 at the left edge to 1 at the right edge
            // of the scroll content.
            scroll.horizontalNormalizedPosition = normalizePosition;
        }

    }

    public void HomeClick()
    {
        // The ToNYLoadingScreenPanel panel is shown before Loading.ChangeScene is called.
        ToNYLoadingScreenPanel.SetActive(true);
        Loading.Instance.ChangeScene();
    }

    public void GoalsDescription()
    {
        // Toggles the goal description. The shown flag changes only 0.9 s after the trigger, so a
        // tap during the animation sends the same trigger again.
        if (!isGoalDescriptionShown)
        {
            // The text is chosen by matching Context's target sprite against goalFirstBoxSprites
            // entries 0, 2 and 3; any other sprite, index 1 included, leaves the text unchanged.
            if (Context.Instance.targetImg.sprite == Context.Instance.goalFirstBoxSprites[0])
            {
                goalsTargetGO.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Collect " + MyConstants.GOAL + " Coins";
            }
            else if (Context.Instance.targetImg.sprite == Context.Instance.goalFirstBoxSprites[2])
            {
                goalsTargetGO.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Serve " + MyConstants.GOAL + " Dishes";
            }
            else if (Context.Instance.targetImg.sprite == Context.Instance.goalFirstBoxSprites[3])
            {
                goalsTargetGO.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Collect " + MyConstants.GOAL + " Likes";
            }

            // The opposite trigger is reset first, so a pending one left from a quick earlier tap
            // cannot fire after this one.
            goalsTargetGO.GetComponent<Animator>().ResetTrigger("disableDescription");
            goalsTargetGO.GetComponent<Animator>().SetTrigger("enableDescription");
            StartCoroutine(ChangeGoalDescriptionStatus(true));


        }
        else if (isGoalDescriptionShown)
        {
            goalsTargetGO.GetComponent<Animator>().ResetTrigger("enableDescription");
            goalsTargetGO.GetComponent<Animator>().SetTrigger("disableDescription");
            StartCoroutine(ChangeGoalDescriptionStatus(false));
        }
    }

    /// <summary>
    /// A single shown flag is shared by every constraint icon, so after opening one, tapping
    /// another sends it the close trigger.
    /// </summary>
    public void ConstraintDescription(GameObject constrainstClickedGO)
    {
        if (!isConstraintDescriptionShown)
        {
            constrainstClickedGO.GetComponentInChildren<Animator>().ResetTrigger("disableDescription");
            constrainstClickedGO.GetComponentInChildren<Animator>().SetTrigger("enableDescription");
            StartCoroutine(ChangeConstraintDescriptionStatus(true));
        }
        else if (isConstraintDescriptionShown)
        {
            constrainstClickedGO.GetComponentInChildren<Animator>().ResetTrigger("enableDescription");
            constrainstClickedGO.GetComponentInChildren<Animator>().SetTrigger("disableDescription");
            StartCoroutine(ChangeConstraintDescriptionStatus(false));
        }
    }

    IEnumerator ChangeGoalDescriptionStatus(bool descriptionStatus)
    {
        // 0.9 s lets the description animation play before the next tap reads the new state.
        yield return new WaitForSeconds(0.9f);
        isGoalDescriptionShown = descriptionStatus;
    }

    IEnumerator ChangeConstraintDescriptionStatus(bool descriptionStatus)
    {
        yield return new WaitForSeconds(0.9f);
        isConstraintDescriptionShown = descriptionStatus;
    }

    public void LoadChristmasGamePlay()
    {
        // Same loading path as ActiveLoading, without the delay or analytics events.
        ChristmasLoadingScreen.SetActive(true);
        Loading.Instance.ChangeScene();
    }

    public void BringGuidePopUp(GameObject guidePop)
    {
        // Guide popups are animated directly, not through a first child like the level and reward
        // popups.
        PopupAnimation.Instance.PopUpMoveIn(guidePop.gameObject);
    }

    public void CloseGuidePopUp(GameObject guidePop)
    {
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", guidePop.gameObject);
    }
}
