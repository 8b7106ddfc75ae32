/*
 * Drives the level-selection screen. On Start it seeds or loads the saved currency and hearts,
 * unlocks level buttons up to the current level, scrolls the map to that level, applies store
 * upgrade sprites and starts polling for a rewarded ad. Tapping a level copies its targets from
 * LevelManager into static MyConstants fields and opens the level popup; Play then picks a loading
 * panel by level number and hands off to Loading. Rewarded ads, purchase results and achievement
 * notices appear as popups through PopupAnimation, and the static videoResult string carries the
 * pending ad reward until it is paid. Awake must load achievement and store data before Start
 * reads it.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Firebase.Analytics;
using System;

/// <summary>
/// Reached through Singleton&lt;SelectionManager&gt;.Instance, which this class also uses on
/// itself, for example to refresh the spoon text.
/// </summary>
public class SelectionManager : Singleton<SelectionManager>
{
    /// <summary>
    /// Its children are map nodes in level order: child i holds, in its first child, the Level
    /// component and button for level i+1.
    /// </summary>
    public GameObject LevelsRoot;
    public GameObject DonutStorePanel;
    public GameObject BurgerStorePanel;
    /// <summary>
    /// UpgradeClicked sets CurrentStoreShelf to the shelf of the current category.
    /// </summary>
    public GameObject CurrentStoreShelf, DonutStoreShelf, BurgerStoreShelf, BreakfastStoreShelf;
    public GameObject BreakfastStorePanel;
    public GameObject SteakStorePanel, SteakStoreShelf;
    public GameObject OutOfHeartsPanel;
    public GameObject ShopPanel;
    public GameObject AchievementsPanel;
    public GameObject LoadingScreenPanel;
    public GameObject BurgerLoadingScreenPanel;
    public GameObject BreakfastLoadingScreenPanel;
    public GameObject SteakLoadingScreenPanel;
    public GameObject MainMenuLoadingScreenPanel;
    public Sprite[] levelButtonHierarchy;
    public Text coinText;
    public Text spoonText;
    public GameObject LevelPopup;
    /// <summary>
    /// Static, so its value outlives scene loads; SetUpScreen sets it back to "empty" on every
    /// visit.
    /// </summary>
    public static string isLandFromGp = "empty";
    /// <summary>
    /// SetUpScreen reads it: "failed" or "quit", together with the levelFailedTutorial flag,
    /// triggers the delayed AnimMethod call and a reset to "empty".
    /// </summary>
    public static string isLevelFailed = "empty";
    /// <summary>
    /// Tag of the reward the pending ad should pay, "rewardSpoons" or "rewardEnergy"; it is set
    /// before an ad is shown and cleared when the reward is granted.
    /// </summary>
    public static string videoResult = string.Empty;
    public Sprite[] goalFirstBoxSprites; //Target Boxes Sprites its both Tag and Sprite on TargetBox- Pretty Confusing :)
    public Image targetImg; //TargetBox GetComponent<Image>();

    public GameObject NoTrashGO;
    public GameObject DontBurnFood;
    public GameObject TimerGO;
    public GameObject DontLooseCustomerGO;
    /// <summary>
    /// Indexed by sub-level number in LevelClicked, so it needs an entry for each of sub-levels 0
    /// to 2.
    /// </summary>
    public GameObject[] popupDishes;
    
    public float tempf = 1f;
    public float factor = 3f;

    public GameObject TrargetsPanel;
    public GameObject FindAJobPanel;
    public GameObject CloseButtonGO;

    /// <summary>
    /// Each entry's ID indexes StoreController.Instance.StoreItemArray; see UpgradeStoreItems.
    /// </summary>
    public StoreItems[] StoreItems;
    public GameObject timeToUpgradeBG;
    public GameObject rewardsTag;
    public GameObject bonusLevelScreenShot;
    public GameObject extraShiftGO;

 
    public Text inAppTxt;
    
   


    [Space]
    [Header("Notify Achievement")]
    public GameObject AchievementNotificationPanel;
    public Text headerText;
    public Text achievementText;
    public ParticleSystem fireworks;
    public Animator achNotificationAnimator;
    public Button transButton;
    public GameObject notifyPopup;
    

    [Space]
    public GameObject levelNoText;
    public Text coinsBarDonutStore;
    public Text coinsBarBurgerStore;
    public Text coinsBarBreakfastStore;
    public Text coinsBarSteakStore;
    [SerializeField] int levelNo;
    [SerializeField] int levelType;
    public Text goalText;
    [SerializeField] int goal;

    

    /// <summary>
    /// Used only as the divisor in SnapScrollRect; SetUpScreen compares against its own literal
    /// 110.
    /// </summary>
    public float TotalLevels = 110;

    #region Event pop-up

    /// <summary>
    /// SetUpScreen hides the event background and button once CurrentLevelChristmas reaches this
    /// value.
    /// </summary>
    public int valentinEventMaxLevels;
    public static bool canBringEventPopUp;
    public GameObject EventBG;
    public GameObject LoadEventButton,chefChar;
    public bool canBringPopUp;
    public GameObject PanelDailyReward, PanelReward;
    /// <summary>
    /// Only IE_BringEventPop sets this, and only to true, so that coroutine brings the popup in at
    /// most once per instance.
    /// </summary>
    public bool checkForPop;
    #endregion

    #region Rewarded video and in-app purchase

    public GameObject RewardedGO;
    public Text rewardedTestTxt;
    public GameObject addGemsRewardedBG;
    public GameObject addLifeRewardedBG;
    public GameObject NoVideoAvailableBG;
    /// <summary>
    /// Set by ShowAddGemRewarded or ShowAddLifeRewarded so the matching Yes handler closes the
    /// popup that is actually open; it is null until one of them runs.
    /// </summary>
    GameObject rewardedPopUpShown;
    public GameObject inAppSuccessfullBG;
    public Text hadGemsTxt;
    public Text purchasedGemsTxt;
    public Text totalGemsTxt;
    public Button purchaseOkBtn;
    public int time = 0;
    #endregion

    #region Level popup buttons and boost tutorials

    public GameObject UpgradeParent;
    public GameObject comingSoonPanel;
    public GameObject comingSoonBG;
    public Button upgradeBtn;
    public Button playBtn;
    public Button closeBtn;
    public EnableBoostTutorialSelection burnProofPanel;
    public EnableBoostTutorialSelection priceDoublerPanel;
    public EnableBoostTutorialSelection instaCookPanel;
    /// <summary>
    /// Set to true by CheckForBoostTutorial when it opens the matching tutorial; this class never
    /// sets them back to false.
    /// </summary>
    public bool isBurnProofTapped = false;
    public bool isPriceDoublerTapped = false;
    public bool isInstaCookTapped = false;

    public GameObject EventButtonGO;
    #endregion

    #region Level popup cards

    /// <summary>
    /// All entries are hidden again when the level popup closes.
    /// </summary>
    public GameObject[] levelPopUpCardImages;

    #endregion

    /// <summary>
    /// Setting the property also writes "Level N" into levelNoText, which is why LevelClicked
    /// assigns through it and not through the field.
    /// </summary>
    public int LevelNo
    {
        get { return levelNo; }
        set
        {
            levelNo = value;
            levelNoText.GetComponent<Text>().text = "Level " + value;
        }
    }

    public int LevelType
    {
        get { return levelType; }
        set
        {
            levelType = value;
        }
    }

    /// <summary>
    /// Setting the property also shows the value in goalText.
    /// </summary>
    public int Goal
    {
        get { return goal; }
        set
        {
            goal = value;
            goalText.text = value.ToString();
        }
    }


    #region Snap Scroll Rect

    [Header("Snap Scroll Rect")]
    public ScrollRect scroll;

    #endregion

    #region Target Description

    [Header("Target Description")]
    bool isGoalDescriptionShown = false, isConstraintDescriptionShown = false;
    public GameObject goalsTargetGO;

    #endregion


    /// <summary>
    /// Loads achievements and store data before Start, where UpgradeStoreItems reads StoreItemArray
    /// and the notification coroutines read AchivementsArray.
    /// </summary>
    private void Awake()
    {
        AchievementController.Instance.LoadAcievements();
        StoreController.Instance.LoadStore();
    }

    private void Start()
    {
        SoundController.Instance.EnableBgMusic();
        // WaitForSeconds runs on scaled time, so a time scale of 0 left over from another scene
        // would stall every coroutine started here.
        Time.timeScale = 1;
        Debug.Log("INSTA COOK :::: " + BoostController.isInstaCookActive);
        // Must run before SnapScrollRect, which reads the CurrentLevel that SetUpScreen loads.
        SetUpScreen();
        UpgradeStoreItems();
        // First poll after 1 s, then every 3 s; CheckRewardedAvailibility cancels the repeat once
        // an ad is ready.
        InvokeRepeating("CheckRewardedAvailibility", 1f, 3.0f);
        SnapScrollRect();
        StartCoroutine(TraverseNotifyAchievementList());
        Analytics.CustomEvent("SelectionScreenStarted");
        FirebaseAnalytics.LogEvent("SelectionScreen", "SelectionScreenPanel", "Start");
        Debug.Log("CURRENT LEVEL ::: " + CurrencyController.Instance.CurrentLevel);
    }

    /// <summary>
    /// Shows at most one notice per call: the loop starts the animation for the first id and
    /// breaks. CloseAchievementNotificationPanel calls it again through CheckForSecondNotification,
    /// so several pending ids are shown one popup at a time, each after the player closes the one
    /// before.
    /// </summary>
    IEnumerator TraverseNotifyAchievementList()
    {
        yield return new WaitForSeconds(2);

        // A null or empty list means there is nothing to announce, and the chain stops.
        List<int> list = AchievementController.Instance.NotifyAchievements();
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Debug.Log(i + "-> " + list[i]);
                StartCoroutine(PlayNotifyAchievementAnimation(list[i]));
                break;
            }
        }

    }

    #region Event pop-up

    public GameObject ChristmasLoadingScreen;

    /// <summary>
    /// Scales out the first child of obj, the panel inside the background, with a coroutine started
    /// on the PopupAnimation instance.
    /// </summary>
    public void CloseEventPopUp(GameObject obj)
    {
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Every call plays the chef's happy trigger and clears the static canBringEventPopUp flag. The
    /// popup appears only while canBringPopUp is false: from Start it is delayed through
    /// IE_BringEventPop, otherwise it moves in at once.
    /// </summary>
    public void BringEventPopUp(bool isCalledFromStart)
    {
        chefChar.GetComponent<Animator>().SetTrigger("happy");
        canBringEventPopUp = false;
        if (canBringPopUp == false)
        {
            if (isCalledFromStart)
            {
                StartCoroutine(IE_BringEventPop());
            }
            else
            {
                Singleton<PopupAnimation>.Instance.PopUpMoveIn(EventBG.transform.GetChild(0).gameObject);
            }
        }
    }
    /// <summary>
    /// After 0.7 s, shows the event popup only if neither reward panel is active. The loop body
    /// runs at most once: it either sets checkForPop, which ends the loop, or breaks, so a popup
    /// blocked by a reward panel is skipped and not retried.
    /// </summary>
    IEnumerator IE_BringEventPop()
    {
        yield return new WaitForSeconds(.7f);
        while (checkForPop == false)
        {
            if (!PanelDailyReward.activeInHierarchy && !PanelReward.activeInHierarchy)
            {
                checkForPop = true;
                Singleton<PopupAnimation>.Instance.PopUpMoveIn(EventBG.transform.GetChild(0).gameObject);
            }
            else
            {
                break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Ids are 1-based, so id 3 reads AchivementsArray[2]. The notified flag is set and saved
    /// before the animation plays.
    /// </summary>
    IEnumerator PlayNotifyAchievementAnimation(int id)
    {
        yield return new WaitForSeconds(2);
        AchievementController.Instance.AchivementsArray[id - 1].IsNotifyAchievement = true;
        achievementText.text = AchievementController.Instance.AchivementsArray[id - 1].TagLine;
        notifyPopup.transform.localScale = new Vector3(0, 1, 1);
        AchievementNotificationPanel.SetActive(true);
        achNotificationAnimator.SetTrigger("openNotification");
        AchievementController.Instance.SaveAchievements(1);
        yield return new WaitForSeconds(1.5f);
        // Lowers the music to at most 0.2 for the fireworks: a stored volume of 0.1 stays 0.1 and
        // one of 0.8 drops to 0.2. StopParticles restores the stored value.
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
        StartCoroutine(StopParticles());
    }

    /// <summary>
    /// One second after the fireworks start, makes the close button usable, stops the particles and
    /// firework sound, and restores the stored music volume.
    /// </summary>
    IEnumerator StopParticles()
    {
        yield return new WaitForSeconds(1);
        transButton.interactable = true;
        fireworks.Stop();
        SoundController.Instance.FireworkSoundStop();
        SoundController.Instance.SetVolume(PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME));
    }

    /// <summary>
    /// The button is disabled first so a second tap cannot trigger the close again during the
    /// animation; 2 s later the panel is hidden and the next notice is checked.
    /// </summary>
    public void CloseAchievementNotificationPanel()
    {
        transButton.interactable = false;
        achNotificationAnimator.SetTrigger("closeNotification");
        StartCoroutine(CheckForSecondNotification());
    }

    IEnumerator CheckForSecondNotification()
    {
        yield return new WaitForSeconds(2);
        AchievementNotificationPanel.SetActive(false);
        StartCoroutine(TraverseNotifyAchievementList());
    }


    #region REWARD VIDEO

    /// <summary>
    /// Polled every three seconds from Start, and again after each ad request, until an ad is
    /// ready; then the repeat is cancelled and the rewarded button is shown.
    /// </summary>
    public void CheckRewardedAvailibility()
    {
        if (Advertisement.IsReady())
        {
            CancelInvoke("CheckRewardedAvailibility");
            RewardedGO.SetActive(true);
            
            rewardedTestTxt.text = "Rewarded Video Button Enabled";
        }
    }

    public void ShowAddGemRewarded()
    {
        rewardedPopUpShown = addGemsRewardedBG;
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(addGemsRewardedBG.transform.GetChild(0).gameObject);
    }

    public void ShowAddLifeRewarded()
    {
        rewardedPopUpShown = addLifeRewardedBG;
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(addLifeRewardedBG.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Plays JellyAnimation on the first Animator found in obj's children, then scales out obj's
    /// first child.
    /// </summary>
    public void RewardedPopUpCloseClicked(GameObject obj)
    {
        obj.transform.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);
    }

    public void RewardedPopUpNoClicked(GameObject obj)
    {
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Starts the ad before closing the popup; rewardedPopUpShown must already have been set by
    /// ShowAddGemRewarded.
    /// </summary>
    public void RewardedPopUpGemsYesClicked(string videoResultSTR)
    {
        SHOW_REWARDED(videoResultSTR);
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", rewardedPopUpShown.transform.GetChild(0).gameObject);
    }

    public void RewardedPopUpLifeYesClicked(string videoResultSTR)
    {
        SHOW_REWARDED_LIFE(videoResultSTR);
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", rewardedPopUpShown.transform.GetChild(0).gameObject);
    }


    /// <summary>
    /// Besides showing the ad, hides the rewarded button and restarts the availability poll;
    /// calling CancelInvoke first keeps two repeating polls from running at once.
    /// </summary>
    public void SHOW_REWARDED(string videoResultSTR)
    {
        
        videoResult = videoResultSTR;
        Debug.Log("Video Result :::" + videoResult);
        ShowAd_Time(videoResultSTR);
        RewardedGO.SetActive(false);
        CancelInvoke("CheckRewardedAvailibility");
        InvokeRepeating("CheckRewardedAvailibility", 1f, 3.0f);
    }


    /// <summary>
    /// Unlike SHOW_REWARDED, leaves the rewarded button and the poll as they are.
    /// </summary>
    public void SHOW_REWARDED_LIFE(string videoResultSTR)
    {
        videoResult = videoResultSTR;
        Debug.Log("Video Result :::" + videoResult);
        ShowAd_Time(videoResultSTR);
    }

    /// <summary>
    /// The reward tag reaches the callback through the static videoResult that the caller sets. If
    /// the rewardedVideo placement is ready, the out-of-hearts popup is closed and the ad shown
    /// with AdCallbackhanler_time as its result handler; if not, the no-video popup appears after 1
    /// s.
    /// </summary>
    public void ShowAd_Time(string videoResultSTR)
    {
        string zone = "rewardedVideo";
        Debug.Log("rewardedvideo");
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler_time;
        if (Advertisement.IsReady(zone))
        {
            PopupDisable(OutOfHeartsPanel);
            Advertisement.Show(zone, options);
        }
        else
        {
            StartCoroutine(Notavail_time());
        }


    }

    IEnumerator Notavail_time()
    {
        yield return new WaitForSeconds(1);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(NoVideoAvailableBG.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Pays only on Finished; Skipped and Failed just log and leave videoResult set.
    /// </summary>
    private void AdCallbackhanler_time(ShowResult result)
    {
        Debug.Log(videoResult);
        switch (result)
        {
            case ShowResult.Finished:
                // Spoon reward: adds one spoon and refreshes the top-bar text.
                if (videoResult == "rewardSpoons")
        {
            videoResult = string.Empty;
            CurrencyController.Instance.AddSpoons(1, true);
            SelectionManager.Instance.UpdateSpoonsText();
        }
        else if (videoResult == "rewardEnergy")
        {
            Debug.Log("Ad Finished. Rewarding player...123");
            // Energy is paid only below five hearts. With 3 hearts the count becomes 4 and
            // hearts[3] is shown, because the new count minus one is the index of the heart just
            // earned. At five or more nothing is granted and videoResult keeps its tag.
            if (PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
            {
                Debug.Log("Ad Finished. Rewarding player...456");
                videoResult = string.Empty;
                PlayerPrefs.SetInt(MyConstants.HEARTS, PlayerPrefs.GetInt(MyConstants.HEARTS) + 1);
                HeartsController.Instance.hearts[PlayerPrefs.GetInt(MyConstants.HEARTS) - 1].SetActive(true);

                // Reaching five hearts shows 00:00 on the refill timer.
                if (PlayerPrefs.GetInt(MyConstants.HEARTS) >= 5)
                {
                    Debug.Log("Ad Finished. Rewarding player...789");
                    HeartsController.Instance.timeText.text = "00:00";
                }
            }
        }
                Debug.Log(videoResult);
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }

    }
    #endregion

    #region In-App Purchase
    /// <summary>
    /// The OK button is disabled before the gem animation so repeated taps don't start it again;
    /// this class never re-enables the button.
    /// </summary>
    public void InAppSuccessfullPopUpNoClicked(GameObject obj)
    {
        purchaseOkBtn.interactable = false;
        StartCoroutine(IE_AnimateGem(obj.transform.GetChild(0).gameObject));
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", obj.transform.GetChild(0).gameObject);

        

    }


    /// <summary>
    /// The total is the sum of the two values, so 120 previous and 500 purchased show a total of
    /// 620.
    /// </summary>
    public void BringInAppSuccessfullPopUp(int previousGems, int purchasedGems)
    {
        hadGemsTxt.text = "Previous Gems : " + previousGems;
        purchasedGemsTxt.text = "Purchased Gems : " + purchasedGems;
        totalGemsTxt.text = "Total Gems : " + (previousGems + purchasedGems);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(inAppSuccessfullBG.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Spawns a gem under the AchievementManager canvas 168 units below the popup and tweens it
    /// over 0.7 s to the top-bar gem position offset by (-45, 298). The gem is destroyed after 0.6
    /// s, just before the tween ends, and the spoon text is then refreshed.
    /// </summary>
    IEnumerator IE_AnimateGem(GameObject takeRewardGO)
    {
        var gemGO = Instantiate(AchievementManager.Instance.GemGO.transform, AchievementManager.Instance.GemGOCanvasParent.transform);
        var gemPosAdd = AchievementManager.Instance.TopBarGemGO.transform.localPosition + new Vector3(-45f, 298f, 0f);
        gemGO.transform.localPosition = takeRewardGO.transform.localPosition + new Vector3(0f, -168f, 0f);
        iTween.MoveTo(gemGO.gameObject, iTween.Hash("position", gemPosAdd, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true, "ignoretimescale",true));

        yield return new WaitForSeconds(0.6f);
        Destroy(gemGO.gameObject);

        SelectionManager.Instance.UpdateSpoonsText();
    }
    #endregion

    

    #region Upgrade Parent
    /// <summary>
    /// An item at upgrade level 0 keeps its scene sprite. At level n, child 1's sprite becomes
    /// ShopItemUpgradeSPR[n], so that array needs an entry for every level an item can reach; index
    /// 0 is never read.
    /// </summary>
    public void UpgradeStoreItems()
    {
        for (int i = 0; i < StoreItems.Length; i++)
        {
            if (StoreController.Instance.StoreItemArray[StoreItems[i].ID].CurrentUpgradeLevel > 0)
            {
                StoreItems[i].gameObject.transform.GetChild(1).GetComponent<Image>().sprite = StoreItems[i].ShopItemUpgradeSPR[StoreController.Instance.StoreItemArray[StoreItems[i].ID].CurrentUpgradeLevel];
            }
        }
    }
    #endregion




    // Update is called once per frame
    void Update()
    {
        // Key shortcuts: R deletes every PlayerPrefs key, Escape goes home, S removes the one-time
        // lives flag so SetUpScreen grants five hearts again, and E pays an energy reward without
        // an ad.
        if (Input.GetKeyUp(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            HomeClick();
        }
        
        if (Input.GetKeyUp(KeyCode.S))
        {
            PlayerPrefs.DeleteKey("GiveEnergy3.5");
        }

        if (Input.GetKeyUp(KeyCode.E))
        {
            videoResult = "rewardEnergy";
            GetAdReward("rewardEnergy");
        }

    }

    /// <summary>
    /// Pays only when the stored videoResult equals the requested tag. Clearing videoResult before
    /// paying makes a second call with the same tag do nothing. Spoons are always paid; energy only
    /// below five hearts.
    /// </summary>
    public void GetAdReward(string videoResultSTR)
    {
        if (videoResult == videoResultSTR && videoResultSTR == "rewardSpoons")
        {
            videoResult = string.Empty;
            CurrencyController.Instance.AddSpoons(1, true);
            SelectionManager.Instance.UpdateSpoonsText();
        }
        else if (videoResult == videoResultSTR && videoResultSTR == "rewardEnergy")
        {
            if (PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
            {
                videoResult = string.Empty;

                // CurrencyController.AddLife adds the one heart to the saved count.
                CurrencyController.Instance.AddLife();
                CurrencyController.Instance.SaveCurrency();

                if (PlayerPrefs.GetInt(MyConstants.HEARTS) >= 5)
                {
                    HeartsController.Instance.timeText.text = "00:00";
                }
            }

        }

    }


    /// <summary>
    /// Reuses LevelPopup, with the targets panel swapped for the coming-soon panel;
    /// DisableGOonClosePopup hides comingSoonBG again.
    /// </summary>
    public void ComingSoonClicked()
    {
        comingSoonBG.SetActive(true);
        
        TrargetsPanel.SetActive(false);
        comingSoonPanel.SetActive(true);

        Singleton<PopupAnimation>.Instance.PopUpMoveIn(LevelPopup.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// With no hearts, only the out-of-hearts panel appears. Otherwise the level's target types,
    /// difficulty, goal and countdown are copied from LevelManager into static MyConstants fields,
    /// which outlive the scene load. Sub-levels 0 to 2 show the targets popup; any higher sub-level
    /// shows the find-a-job panel.
    /// </summary>
    public void LevelClicked(Level _level)
    {
        SoundController.Instance.TapSound();
        if (PlayerPrefs.GetInt(MyConstants.HEARTS) > 0)
        {
            
            if (_level.IsExtraShift)
            {
                Debug.Log("<<<<<<<HERE :::: EXTRA SHIFT LEVEL NUMBER >>>>>>>>");
                MyConstants.LEVEL_NO = _level.gameObject.GetComponent<ExtraShiftLevel>().extraShiftLevelNo;
                MyConstants.IS_EXTRA_SHIFT = true;
                LevelNo = MyConstants.LEVEL_NO;
                MyConstants.LEVEL_NO = _level.LevelID;
            }
            else if(!_level.IsExtraShift)
            {
                MyConstants.LEVEL_NO = _level.LevelID;
                MyConstants.IS_EXTRA_SHIFT = false;
                LevelNo = MyConstants.LEVEL_NO;
            }
            MyConstants.CATEGORY = _level.LevelCategory;
            MyConstants.SUB_LEVEL_NO = _level.SubLevelNo;
            // Levels are 1-based and sub-levels 0-based, so level 5 sub-level 1 reads
            // levels[4].subLevel[1].
            if (MyConstants.SUB_LEVEL_NO < 3)
            {
                // With the bonus flag just cleared, the check below always passes: the bonus
                // screenshot is hidden and the rewards tag and target box are shown.
                BonusLevelController.Instance.isBonusLevel = false;
                if (!BonusLevelController.Instance.isBonusLevel)
                {
                    bonusLevelScreenShot.SetActive(false);
                    rewardsTag.SetActive(true);
                    targetImg.gameObject.transform.parent.gameObject.SetActive(true);
                }
                MyConstants.TargetTypeProgressUpdateEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeProgressUpdateEnum;
                MyConstants.TargetTypeEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeEnum;
                MyConstants.TargetTypeConstraintsEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeContraintsEnum;
                MyConstants.TargetTypeTimerEnum = (int)LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].targetTypeTimerEnum;
                MyConstants.DIFFICULTY = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].difficultyLevel.ToString();
                MyConstants.IS_CUSTOMER_OR_TIMER = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].isCustomerOrTimer;
                MyConstants.GOAL = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].goals;
                Goal = MyConstants.GOAL;
                MyConstants.COUNT_DOWN = LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].countDown;
                
                CheckForUpgradeEnable();
                popupDishes[MyConstants.SUB_LEVEL_NO].SetActive(true);
                int j = popupDishes[MyConstants.SUB_LEVEL_NO].transform.childCount;
                Debug.Log("J:" + j);
                Debug.Log("LEVEL_NO " + MyConstants.LEVEL_NO);
                // Walks the sub-levels from the current one to the last while j counts down from
                // the dish row's child count, so sub-levels map to children in reverse. With three
                // children and sub-level 1 of three, sub-level 1 uses child 2 and sub-level 2 uses
                // child 1. A sub-level with a comment card shows child 1 of child 2 of that child.
                for (int i = MyConstants.SUB_LEVEL_NO; i < LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel.Length; i++)
                {
                    Debug.Log("SUB LEVEL NUMBERrrrrr ::: "+ MyConstants.SUB_LEVEL_NO);
                    if (LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[i].haveCommentCard)
                    {
                        Debug.Log("I:" + i);
                        Debug.Log("SUB LEVEL NUMBER ::: " + MyConstants.SUB_LEVEL_NO);
                        Debug.Log("J-----:" + j);
                        popupDishes[MyConstants.SUB_LEVEL_NO].transform.GetChild(j-1).transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(true);
                        Debug.Log("Here Card Enabled ::::: HERE ::::" + popupDishes[MyConstants.SUB_LEVEL_NO].transform.GetChild(j-1).transform.GetChild(2).gameObject.name +"III>>>"+i);
                    }
                    j--;
                }
                // Extra shifts hide every dish row and the rewards tag and show the extraShiftGO
                // child for the category: 0 donut, 1 burger, 2 breakfast, 3 steak.
                if (MyConstants.IS_EXTRA_SHIFT)
                {
                    rewardsTag.SetActive(false);

                    for(int i = 0; i < popupDishes.Length; i++)
                    {
                        popupDishes[i].gameObject.SetActive(false);
                    }
                    extraShiftGO.SetActive(true);
                    if(MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
                    {
                        extraShiftGO.transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else if(MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER)
                    {
                        extraShiftGO.transform.GetChild(1).gameObject.SetActive(true);
                    }
                    else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
                    {
                        extraShiftGO.transform.GetChild(2).gameObject.SetActive(true);
                    }
                    else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
                    {
                        extraShiftGO.transform.GetChild(3).gameObject.SetActive(true);
                    }
                }
                // SetPopupUI reads TargetTypeEnum, so it must come after the copy above.
                SetPopupUI();

                TrargetsPanel.SetActive(true);
                FindAJobPanel.SetActive(false);
                comingSoonPanel.SetActive(false);

                // Upgrade hint: from level 3 on, on a level's first sub-level, while
                // MaxUpgradeCountDonut is 0; the donut count is checked whatever the category.
                if (MyConstants.LEVEL_NO >= 3 && MyConstants.SUB_LEVEL_NO == 0 && CurrencyController.Instance.MaxUpgradeCountDonut == 0)
                {
                    timeToUpgradeBG.SetActive(true);
                }

                // Runs after the hint because an opened tutorial hides timeToUpgradeBG again.
                CheckForBoostTutorial();

                Singleton<PopupAnimation>.Instance.PopUpMoveIn(LevelPopup.transform.GetChild(0).gameObject);
            }
            else
            {
                TrargetsPanel.SetActive(false);
                comingSoonPanel.SetActive(false);
                FindAJobPanel.SetActive(true);
                Singleton<PopupAnimation>.Instance.PopUpMoveIn(LevelPopup.transform.GetChild(0).gameObject);
            }
        }
        else
        {
            Singleton<PopupAnimation>.Instance.PopUpMoveIn(OutOfHeartsPanel);
        }
    }
    #region Boost tutorial


    /// <summary>
    /// Levels 11, 24 and 41 each open one boost tutorial until its saved flag is set. While it is
    /// open, the hint is hidden and the upgrade, play and close buttons are disabled.
    /// </summary>
    public void CheckForBoostTutorial()
    {
        if(MyConstants.LEVEL_NO == 11)
        {
            if (!MyUtils.GetBool("BurnProofTutorial"))
            {
                timeToUpgradeBG.SetActive(false);
                isBurnProofTapped = true;
                upgradeBtn.interactable = false;
                playBtn.interactable = false;
                closeBtn.interactable = false;
                burnProofPanel.gameObject.SetActive(true);
                burnProofPanel.EnableGOs();
            }
        }
        else if(MyConstants.LEVEL_NO == 24)
        {
            if (!MyUtils.GetBool("PriceDoublerTutorial"))
            {
                timeToUpgradeBG.SetActive(false);
                isPriceDoublerTapped = true;
                upgradeBtn.interactable = false;
                playBtn.interactable = false;
                closeBtn.interactable = false;
                priceDoublerPanel.gameObject.SetActive(true);
                priceDoublerPanel.EnableGOs();
            }
        }
        else if (MyConstants.LEVEL_NO == 41)
        {
            if (!MyUtils.GetBool("InstaCookTutorial"))
            {
                timeToUpgradeBG.SetActive(false);
                isInstaCookTapped = true;
                upgradeBtn.interactable = false;
                playBtn.interactable = false;
                closeBtn.interactable = false;
                instaCookPanel.gameObject.SetActive(true);
                instaCookPanel.EnableGOs();
            }
        }
    }

    /// <summary>
    /// Called from PlayClicked: on levels 11, 24 and 41 it saves the tutorial flag, so starting the
    /// level stops the tutorial from being offered again.
    /// </summary>
    public void DisableBoostIfAlreadyPlayedWithIt()
    {
        if (MyConstants.LEVEL_NO == 11)
        {
            if (!MyUtils.GetBool("BurnProofTutorial"))
            {
                MyUtils.SetBool("BurnProofTutorial", true);
            }
        }
        else if (MyConstants.LEVEL_NO == 24)
        {
            if (!MyUtils.GetBool("PriceDoublerTutorial"))
            {
                MyUtils.SetBool("PriceDoublerTutorial", true);
            }
        }
        else if (MyConstants.LEVEL_NO == 41)
        {
            if (!MyUtils.GetBool("InstaCookTutorial"))
            {
                MyUtils.SetBool("InstaCookTutorial", true);
            }
        }
    }

    /// <summary>
    /// Shows the panel's fill image after one second.
    /// </summary>
    IEnumerator IE_EnableBoostTutorialFillImg(EnableBoostTutorialSelection BoostTutorialPanelGO)
    {
        yield return new WaitForSeconds(1f);
        BoostTutorialPanelGO.fillImage.SetActive(true);

    }

    #endregion

    /// <summary>
    /// Hides the upgrade button once the category's upgrade count reaches the number of items under
    /// its store root: with 6 donut items and MaxUpgradeCountDonut at 6, it is hidden. An unknown
    /// category leaves it shown.
    /// </summary>
    public void CheckForUpgradeEnable()
    {
        // Shown again first, as an earlier level's category may have hidden it.
        UpgradeParent.SetActive(true);
        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
        {
            if (CurrencyController.Instance.MaxUpgradeCountDonut >= Singleton<StoreManager>.Instance.storeRoot.childCount)
            {
                UpgradeParent.SetActive(false);
            }
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER)
        {
            if (CurrencyController.Instance.MaxUpgradeCountBurger >= Singleton<StoreManager>.Instance.burgerStoreRoot.childCount)
            {
                UpgradeParent.SetActive(false);
            }
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
        {
            if (CurrencyController.Instance.MaxUpgradeCountBreakfast >= Singleton<StoreManager>.Instance.breakfastStoreRoot.childCount)
            {
                UpgradeParent.SetActive(false);
            }
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
        {
            if (CurrencyController.Instance.MaxUpgradeCountSteak >= Singleton<StoreManager>.Instance.steakStoreRoot.childCount)
            {
                UpgradeParent.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called from Start. The one-time seeding and the heart grant are written first; then currency
    /// and hearts are loaded, map nodes unlocked, game data loaded before ExtraShiftManager runs,
    /// and the current node's comment card hidden before saving.
    /// </summary>
    public void SetUpScreen()
    {

        Debug.Log("LEVEL_NO 123" + MyConstants.LEVEL_NO);

        if (CurrencyController.Instance != null)
        {
            Debug.Log("SetVirtualCurrency ::: " + PlayerPrefs.GetInt("SetVirtualCurrency"));
        }

        // First launch only: the starting currency, level 1 and boost counts are written once and
        // guarded by the "SetVirtualCurrency" flag. A currency file that a redeem code restored
        // before the first visit is kept.
        if (PlayerPrefs.GetInt("SetVirtualCurrency") == 0 && !System.IO.File.Exists(MyUtils.pathForDocumentsFile("CurrencyConfig.dat")))
        {
            PlayerPrefs.SetInt("SetVirtualCurrency", 1);
            CurrencyController.Instance.Coins = 500;
            CurrencyController.Instance.Spoons = 10;
            CurrencyController.Instance.CurrentLevel = 1;
            CurrencyController.Instance.DazzlerCount = 10;
            CurrencyController.Instance.BurnProoferCount = 3;
            CurrencyController.Instance.InstaCookCount = 3;
            CurrencyController.Instance.PriceDoublerCount = 3;
            CurrencyController.Instance.ExtraCustomerCount = 3;
            CurrencyController.Instance.ExtraTimerCount = 3;
            CurrencyController.Instance.CurrentCupCakeUpgradeCount = 1;
            CurrencyController.Instance.CupCakeDeliveryCount = 1;
            Debug.Log("Current Level Virtual Currency :::" + CurrencyController.Instance.CurrentLevel);

            CurrencyController.Instance.SaveCurrency();
        }

        // Give Lives once initially
        if (PlayerPrefs.GetInt("GiveEnergy3.5") == 0)
        {
            PlayerPrefs.SetInt("GiveEnergy3.5", 1);
            PlayerPrefs.SetInt(MyConstants.HEARTS, 5);
            CurrencyController.Instance.SaveHearts(true); 
        }

        CurrencyController.Instance.LoadCurrency();
        CurrencyController.Instance.LoadHearts();
        // Adds the coins stored under totalCoins to the loaded currency.
        CurrencyController.Instance.AddCoins(PlayerPrefs.GetInt("totalCoins"));

        if(CurrencyController.Instance.CurrentLevelChristmas >= valentinEventMaxLevels)
        {
            EventBG.SetActive(false);
            EventButtonGO.SetActive(false);
        }

        // Node i (0-based) unlocks level i+1, so CurrentLevel 4 enables nodes 0 to 3. The current
        // node's Animator is enabled below 110, and at 110 or more only while IsFinalLevelAnim is
        // unset; every pass checks the same node.
        for (int i = 0; i < CurrencyController.Instance.CurrentLevel; i++)
        {
            if (LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Button>())
            {
                LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Button>().interactable = true;
            }
            if (LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel -1).GetComponent<Animator>() && CurrencyController.Instance.CurrentLevel < 110)
            {
                Debug.Log("-------LEVEL NO ::: " + CurrencyController.Instance.CurrentLevel);
                LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel - 1).GetComponent<Animator>().enabled = true;
            }
            else if (LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel - 1).GetComponent<Animator>() && CurrencyController.Instance.CurrentLevel >= 110 && !MyUtils.GetBool("IsFinalLevelAnim"))
            {
                Debug.Log("--------LEVEL NO 110::: " + CurrencyController.Instance.CurrentLevel);
                LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel - 1).GetComponent<Animator>().enabled = true;
            }
        }

        Debug.Log("LEVEL_NO 456" + MyConstants.LEVEL_NO);

        DataControl.Instance.LoadGame();

        ExtraShiftManager.Instance.CheckForExtraShiftEnable();
        
        isLandFromGp = "empty";

        //---Manage Cards Here---

        int subLevelNo = LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel - 1).GetChild(0).GetComponent<Level>().SubLevelNo;

        // A comment card on the current level has its image hidden and its particles stopped.
        if (LevelManager.Instance.levels[CurrencyController.Instance.CurrentLevel-1].subLevel[subLevelNo].haveCommentCard)
        {
         
            LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel - 1).GetChild(0).GetComponent<Level>().commentCard.GetComponent<Image>().enabled = false;
            LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel - 1).GetChild(0).GetComponent<Level>().commentCard.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        }
        

        // Each save is followed by a load, so the state in memory is read back from what was just
        // written.
        DataControl.Instance.SaveGame();
        DataControl.Instance.LoadGame();

        CurrencyController.Instance.SaveCurrency();
        CurrencyController.Instance.LoadCurrency();

        // After a failed or quit level, once the failure tutorial has been seen, AnimMethod is
        // invoked by name after 1 s if hearts are below five. isLevelFailed is reset only in this
        // branch.
        if ((isLevelFailed == "failed" || isLevelFailed == "quit") && MyUtils.GetBool("levelFailedTutorial"))
        {
            isLevelFailed = "empty";
            if (PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
            {
                Invoke("AnimMethod", 1f);
            }
            DataControl.Instance.LoadGame();
        }
        else
        {
            DataControl.Instance.LoadGame();
        }

        UpdateCoinsText();
        UpdateSpoonsText();
    }


    /// <summary>
    /// Plays the close button's jelly effect, scales out LevelPopup's panel and clears the popup's
    /// contents after a delay.
    /// </summary>
    public void ClosePopup(GameObject obj)
    {
        CloseButtonGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", LevelPopup.transform.GetChild(0).gameObject);
        StartCoroutine(DisableGOonClosePopup());
    }

    /// <summary>
    /// Waits 0.9 s, then hides every target, extra-shift, dish and card element that LevelClicked
    /// may have shown, so the next popup opens with none of them visible.
    /// </summary>
    IEnumerator DisableGOonClosePopup()
    {
        yield return new WaitForSeconds(.9f);
        comingSoonBG.SetActive(false);
        NoTrashGO.SetActive(false);
        TimerGO.SetActive(false);
        DontLooseCustomerGO.SetActive(false);

        DontBurnFood.SetActive(false);


        extraShiftGO.SetActive(false);
        extraShiftGO.transform.GetChild(0).gameObject.SetActive(false);
        extraShiftGO.transform.GetChild(1).gameObject.SetActive(false);
        extraShiftGO.transform.GetChild(2).gameObject.SetActive(false);
        extraShiftGO.transform.GetChild(3).gameObject.SetActive(false);
        for (int i = 0; i < popupDishes.Length; i++)
        {
            popupDishes[i].SetActive(false);
        }

        for (int i = 0; i < levelPopUpCardImages.Length; i++)
        {
            levelPopUpCardImages[i].SetActive(false);
        }
    }

    /// <summary>
    /// Saves the tutorial flag, then starts loading 0.3 s later through Invoke.
    /// </summary>
    public void PlayClicked()
    {
        SoundController.Instance.TapSound();
        DisableBoostIfAlreadyPlayedWithIt();
        Invoke("ActiveLoading", 0.3f);
    }

    /// <summary>
    /// Picks a loading panel by level: 1–10 and 111–113 donut, 11–31 and 114–120 burger, 32–70 and
    /// 121–133 breakfast, 71–110 and 134–146 steak; a bonus level always gets the donut panel.
    /// Level 25 shows the burger panel. Outside these ranges no panel is shown, but
    /// Loading.ChangeScene still runs.
    /// </summary>
    public void ActiveLoading()
    {

        //---Load X Scene
        if (MyConstants.LEVEL_NO >= 1 && MyConstants.LEVEL_NO <=10 || MyConstants.LEVEL_NO >= 111 && MyConstants.LEVEL_NO <= 113 || BonusLevelController.Instance.isBonusLevel)
        {
            LoadingScreenPanel.SetActive(true);
        }
        else if (MyConstants.LEVEL_NO >= 11 && MyConstants.LEVEL_NO <= 31 || MyConstants.LEVEL_NO >= 114 && MyConstants.LEVEL_NO <= 120)
        {
            BurgerLoadingScreenPanel.SetActive(true);
        }
        else if (MyConstants.LEVEL_NO >= 32 && MyConstants.LEVEL_NO <= 70 || MyConstants.LEVEL_NO >= 121 && MyConstants.LEVEL_NO <= 133)
        {
            BreakfastLoadingScreenPanel.SetActive(true);
        }
        else if (MyConstants.LEVEL_NO >= 71 && MyConstants.LEVEL_NO <= 110 || MyConstants.LEVEL_NO >= 134 && MyConstants.LEVEL_NO <= 146)
        {
            SteakLoadingScreenPanel.SetActive(true);
        }
        Loading.Instance.ChangeScene();

        Analytics.CustomEvent("SelectionScreenEnd");
        FirebaseAnalytics.LogEvent("SelectionScreen", "SelectionScreenPanel", "End");
    }

    /// <summary>
    /// Five seconds after it starts, loads a gameplay scene by category, with bonus levels going to
    /// DonutGamePlay; any other category loads nothing.
    /// </summary>
    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(5);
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

    /// <summary>
    /// Clears the upgrade hint, then opens the current category's store with its coin bar filled
    /// and records that store's shelf in CurrentStoreShelf.
    /// </summary>
    public void UpgradeClicked()
    {
        SoundController.Instance.TapSound();
        if (timeToUpgradeBG.activeInHierarchy)
        {
            timeToUpgradeBG.SetActive(false);
        }
        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
        {
            coinsBarDonutStore.text = CurrencyController.Instance.Coins.ToString();
            DonutStorePanel.SetActive(true);
            CurrentStoreShelf = DonutStoreShelf;
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER)
        {
            coinsBarBurgerStore.text = CurrencyController.Instance.Coins.ToString();
            BurgerStorePanel.SetActive(true);
            CurrentStoreShelf = BurgerStoreShelf;
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
        {
            coinsBarBreakfastStore.text = CurrencyController.Instance.Coins.ToString();
            BreakfastStorePanel.SetActive(true);
            CurrentStoreShelf = BreakfastStoreShelf;
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
        {
            coinsBarSteakStore.text = CurrencyController.Instance.Coins.ToString();
            SteakStorePanel.SetActive(true);
            CurrentStoreShelf = SteakStoreShelf;
        }
    }

    public void UpdateCoinsText()
    {
         coinText.text = CurrencyController.Instance.Coins.ToString();
    }

    public void UpdateSpoonsText()
    {
        spoonText.text = CurrencyController.Instance.Spoons.ToString();
    }

    public void PopupEnable(GameObject obj)
    {
        obj.SetActive(true);
    }

    /// <summary>
    /// Unlike the other close handlers, scales out obj itself rather than its first child.
    /// </summary>
    public void PopupDisable(GameObject obj)
    {
        obj.transform.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", obj);
    }

    /// <summary>
    /// Passes the target type copied in LevelClicked to Context.SetUI.
    /// </summary>
    public void SetPopupUI()
    {
        Context.SetUI(MyConstants.TargetTypeEnum);
    }

    public void ShopClicked()
    {
        ShopPanel.SetActive(true);
    }

    public void ShopClosed()
    {
        ShopPanel.SetActive(false);
    }

    public void AchievementClicked()
    {
        AchievementsPanel.SetActive(true);
    }

    public void AchievementClosed()
    {
        AchievementsPanel.SetActive(false);
    }

    /// <summary>
    /// From level 9 on, scrolls the map toward the current node. The position is (CurrentLevel −
    /// SnapFactor) / TotalLevels, so level 20 with a SnapFactor of 4 gives 16 / 110 ≈ 0.145. Levels
    /// 1 to 8 keep the starting position.
    /// </summary>
    public void SnapScrollRect()
    {
        if (CurrencyController.Instance.CurrentLevel > 8)
        {
            float normalizePos = (CurrencyController.Instance.CurrentLevel - LevelsRoot.transform.GetChild(CurrencyController.Instance.CurrentLevel-1).GetChild(0).GetComponent<Level>().SnapFactor) / TotalLevels;
            Debug.Log("GetSiblingIndex :" + (CurrencyController.Instance.CurrentLevel - 5));
            Debug.Log("normalizePosition :" + normalizePos);
            Debug.Log("childCount :" + scroll.content.Find("Levels").transform.childCount);
            scroll.horizontalNormalizedPosition = normalizePos;
        }
    }

    /// <summary>
    /// Also reached through the Escape key in Update.
    /// </summary>
    public void HomeClick()
    {
        MainMenuLoadingScreenPanel.SetActive(true);
        Loading.Instance.ChangeScene();
    }

    #region Target Target Description

    /// <summary>
    /// Toggles the goal explanation. The text depends on which goalFirstBoxSprites entry Context's
    /// target image shows: 0 coins, 2 dishes, 3 likes; any other sprite keeps the previous text.
    /// Resetting the opposite trigger stops a queued trigger from replaying the other animation.
    /// </summary>
    public void GoalsDescription()
    {
        if (!isGoalDescriptionShown)
        {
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
    /// Same toggle for the tapped constraint icon, with one flag shared by all constraint icons.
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

    /// <summary>
    /// A tap within 0.9 s of the last one still sees the old flag and repeats the same direction.
    /// </summary>
    private IEnumerator ChangeGoalDescriptionStatus(bool descriptionStatus)
    {
        yield return new WaitForSeconds(0.9f);
        isGoalDescriptionShown = descriptionStatus;
    }

    private IEnumerator ChangeConstraintDescriptionStatus(bool descriptionStatus)
    {
        yield return new WaitForSeconds(0.9f);
        isConstraintDescriptionShown = descriptionStatus;
    }
    #endregion


    #region Christmas

    /// <summary>
    /// Shows the event loading screen and hands over to Loading.
    /// </summary>
    public void LoadChristmasGamePlay()
    {
        ChristmasLoadingScreen.SetActive(true);
        Loading.Instance.ChangeScene();
    }

    #endregion
}
