/*
 * Runs one gameplay round of the restaurant scene. Awake resets shared state and fills the
 * customer pool, Start opens spawning after two seconds, and Update spawns a randomly chosen
 * customer into a random free seat whenever the spawn gate, seat flags and tutorial checks allow.
 * CreateCustomer closes the gate and ReactiveCustomerCreation reopens it after a delay set by
 * difficulty. CheckForLevelCompletion decides at time-out between the win popup, an
 * out-of-customers or out-of-time offer, and the fail popup, and the offer handlers add time and
 * resume play. The static gameIsFinished flag doubles as the pause state and stops spawning while
 * set, and the popup-close and quit paths restore Time.timeScale before loading the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;
using TMPro;
using Firebase.Analytics;
using LitJson;

/// <summary>
/// Derives from Singleton&lt;CommonManager&gt;, so other scripts reach it through
/// Singleton&lt;CommonManager&gt;.Instance, as CheckForLevelCompletion itself does.
/// </summary>
public class CommonManager:Singleton<CommonManager>
{

    /// <summary>
    /// Static, so it outlives the scene; Init sets it back to 0 at each Awake.
    /// </summary>
    public static int customerCount;
	/// <summary>
	/// Static flag that Update reads to stop spawning; PauseClicked and each outcome of
	/// CheckForLevelCompletion set it, while ResumeClicked, Start, Init and the two offer handlers
	/// clear it.
	/// </summary>
	public static bool gameIsFinished;

	public Transform emptyGO;
	public GameObject TableBg;
	/// <summary>
	/// Seconds between spawns; Init sets 5, which stays in effect for any difficulty other than
	/// Normal and Hard.
	/// </summary>
	int delay;

    /// <summary>
    /// Holds the last target string passed to CheckForLevelCompletion.
    /// </summary>
    public string Target;

    /// <summary>
    /// Customers is the prefab array indexed by the ID that AddCustomerToQueue receives.
    /// </summary>
    [Header ("Customers Info")]
    public GameObject[] Customers;
	/// <summary>
	/// Pool of prefabs still available to spawn; CreateCustomer removes the entry it picks, so that
	/// prefab is not spawned again until AddCustomerToQueue returns it.
	/// </summary>
	public List<GameObject> TempCustomers;
	/// <summary>
	/// CreateCustomer adds every spawned customer's controller here; nothing in this class removes
	/// them.
	/// </summary>
	public List<CustomerController> CurrentlyAvailableCustomers;

	/// <summary>
	/// Spawn gate that Start opens after two seconds and CreateCustomer closes until
	/// ReactiveCustomerCreation reopens it.
	/// </summary>
	public bool canCreateNewCustomer;

	/// <summary>
	/// One flag per seat, parallel to seatPositions, where true means free; Init marks all free and
	/// CreateCustomer marks the chosen seat taken.
	/// </summary>
	public bool[] availableSeatForCustomers;
	/// <summary>
	/// Seat target handed to the spawned customer as its destination, indexed like
	/// availableSeatForCustomers.
	/// </summary>
	public Vector3[] seatPositions;

	/// <summary>
	/// Order counter; OutOfTimerOkClicked resets it to 0 and OutOfCustomerOkClicked wraps it to 0
	/// once it reaches the sub-level's customerCount length.
	/// </summary>
	public int customerOrderCount = 0;
	/// <summary>
	/// Order popup containers whose children carry ID_Holder components and receive upgraded
	/// sprites in UpdateCustomerPopUpLayOut.
	/// </summary>
	public GameObject[] customerOrderProducts;

	/// <summary>
	/// Ingredient objects refreshed with upgraded sprites by UpdateOrderLayOut; each one must carry
	/// an ID_Holder.
	/// </summary>
	public GameObject[] orderIngredients;
    
	public float yPosForAnimation; 


	/// <summary>
	/// Static flags recording that a rescue boost was used in this round; UpdateAchievements reads
	/// them when the level is completed.
	/// </summary>
	[Header("Achievements")]
	public static bool isOutOfCustomerBoostEnable;
	public static bool isOutOfTimerBoostEnable;

	[Header ("UI Stuff")]
    public GameObject PauseButton;
    public GameObject PausePanel; 
    public GameObject LevelCompletePanel;
    public GameObject LevelFailPanel;
    public GameObject OutOfCustomersPanel; 
    public GameObject OutOfTimePanel;
	public GameObject QuitConfirmationPanel;
	public GameObject QuitPanelCloseGO;
	public GameObject Coins;
	public GameObject ShopGO;

	public Image targetTimerTopBarImg;

	public GameObject LevelCompleteScriptHolder;
	public GameObject LevelFailScriptHolder;
	public GameObject TopBarCanvasParent;

	public GameObject levelFailTransparentBg;
	public GameObject levelCompleteTransparentBg;

    public List<string> goingOutLayerList;

    public GameObject loadingScreen;

	[Header ("Breakfast")]
	public Transform emptyGOPlate1;
	public Transform emptyGOPlate2;

	/// <summary>
	/// Rebuilt on each MonitorAvailibleSeats call with the indexes of free seats, and Update picks
	/// a random entry from it.
	/// </summary>
	public List<int> freeSeatIndex;
	/// <summary>
	/// Side chosen per spawn in CreateCustomer, either -15 or 15.
	/// </summary>
	int offset;

	//Setting
	public GameObject settingPanel, pausePanel;
	public Image settingTabImg;
	public Sprite settingDefault, settingClickable;
	public Text testTxt, testTxt1;
	public Button pauseBtn, dazzlerBtn, cupCakeBtn;
	/// <summary>
	/// Upper bound for CurrentLevel advancement in LevelCompletePopupEnable.
	/// </summary>
	public int MaxLevels;
	public CheckPointController _LevelCompleteCheckPointController, _LevelFailCheckPointController;

	//In App
	public Text hadGemsTxt, purchasedGemsTxt, totalGemsTxt;
	public GameObject inAppSuccessfullBG;
	/// <summary>
	/// Local position the in-app popup content is moved back to after it closes.
	/// </summary>
	Vector3 inAppSuccessfullPos = new Vector3(-1422f, 0f, 0f);
	public Button purchaseOkBtn;

    private void Awake()
    {
        // Time.timeScale is global and survives scene loads, so it is restored before anything in
        // this scene runs.
        Time.timeScale = 1f;
        Init();
    }

	/// <summary>
	/// Runs as a coroutine that logs the level start to Unity Analytics and Firebase, waits two
	/// seconds of scaled time, then opens the spawn gate and the three gameplay buttons.
	/// </summary>
	IEnumerator Start()
    {
        Analytics.CustomEvent("Level-" + CurrencyController.Instance.CurrentLevel +"-" + MyConstants.SUB_LEVEL_NO + " Start", null);
        FirebaseAnalytics.LogEvent("GamePlay", "Start", "Level-" + CurrencyController.Instance.CurrentLevel);
        yield return new WaitForSeconds(2f);
        canCreateNewCustomer = true;
        gameIsFinished = false;
		pauseBtn.interactable = true;
		dazzlerBtn.interactable = true;
		cupCakeBtn.interactable = true;
		print("START");
    }

	void Update()
    {
		// The outer check lets bonus levels through, but the inner check also requires CountDown >
		// 0 and a round that is not timer type, so a spawn always needs a running countdown.
		if (Singleton<TopBarController>.Instance.CountDown > 0 || BonusLevelController.Instance.isBonusLevel)
        {
			if (canCreateNewCustomer && !gameIsFinished)
            {
                // A nonzero result (-1) means at least one seat is free; the call also refreshes
                // freeSeatIndex, which the random pick below depends on.
                if (MonitorAvailibleSeats() != 0)
                {
                    // No customers arrive while any of the listed tutorials runs.
                    if (!GamePlayTutorialController.isTutorialActive && !GamePlayTutorialController.isComboTutorialActive && !GamePlayTutorialController.isBurgerTutorialActive && !GamePlayTutorialController.isTrashTapActive && !GamePlayTutorialController.isBreakfastTutorialActive && !GamePlayTutorialController.isSteakGPTutorialActive && Singleton<TopBarController>.Instance.CountDown > 0 && !Singleton<TopBarController>.Instance.isTypeIsTimer)
					{
                        Singleton<TopBarController>.Instance.UpdateCustomerCount();
                        // Integer Random.Range excludes its upper bound, so any index of
                        // freeSeatIndex can be picked and none past its end.
                        CreateCustomer(freeSeatIndex[Random.Range(0, freeSeatIndex.Count)]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets per-scene state; it runs from Awake, so the pool and seat flags are ready before
    /// Start opens the spawn gate.
    /// </summary>
    private void Init()
    {
		gameIsFinished = false;
        customerCount = 0;
		//List Init
		for (int i = 0; i < Customers.Length; i++)
        {
			// Copies every prefab into the spawn pool; TempCustomers is appended to and not
			// cleared, so entries already set on it remain.
			TempCustomers.Add(Customers[i]);
        }
		delay = 5;
		for (int i = 0; i < availableSeatForCustomers.Length; i++)
		{
			// Every seat starts free.
			availableSeatForCustomers[i] = true;
		}

		// Applies purchased upgrades to the order art once, at scene start.
		UpdateCustomerPopUpLayOut();
		UpdateOrderLayOut();
    }

    /// <summary>
    /// Returns -1 when any seat is free and 0 when none is, not a count, and callers test only for
    /// nonzero. Example: flags {false, true, true} give freeSeatIndex {1, 2} and a result of -1.
    /// </summary>
    private int MonitorAvailibleSeats()
	{
        // A new list on each call, so indexes from the previous frame never linger.
        freeSeatIndex = new List<int>();
		for (int i = 0; i < availableSeatForCustomers.Length; i++)
		{
          
                if (freeSeatIndex.Count < availableSeatForCustomers.Length)
                {
					if (availableSeatForCustomers[i])
                    {
						freeSeatIndex.Add(i);
                    }
                }
		}
      
        if (freeSeatIndex.Count > 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
	}

    /// <summary>
    /// Spawns one customer at seatIndex, which must be free and in range of both seat arrays;
    /// TempCustomers must not be empty, since Random.Range(0, 0) returns 0 and indexing an empty
    /// list throws.
    /// </summary>
    public void CreateCustomer(int seatIndex)
    {
        // Closing the gate before starting the reopening coroutine keeps Update from spawning
        // again until the delay passes.
        canCreateNewCustomer = false;
        // The picked prefab then leaves the pool and the seat is marked taken, so the next
        // MonitorAvailibleSeats call no longer offers it.
        StartCoroutine(ReactiveCustomerCreation());

		//Get Customer from TempQueue
        GameObject tempCustomer = TempCustomers[(Random.Range(0, TempCustomers.Count))];

		//Remove customer from queue
		TempCustomers.Remove(tempCustomer);
		//Get facing position
        Vector3 pos = seatPositions[seatIndex];
		//Reassign seat
		availableSeatForCustomers[seatIndex] = false;

        if (MyConstants.DIFFICULTY == "Normal" || MyConstants.DIFFICULTY == "Hard")
        {
            // Integer Random.Range excludes the maximum, so r is 1 or 2 and each side is picked
            // about half the time; Easy or any other difficulty always uses -15.
            int r = Random.Range(1, 3);
            if (r == 1)
            {
                offset = -15;
            }
            else if (r == 2)
            {
                offset = 15;
            }
        }
        else
        {
            offset = -15;
        }
        // Default spawn height; Christmas rounds use 5.33 instead.
        float y=9;

		//Create Customer
        GameObject go = Instantiate(tempCustomer);
        // Parenting happens before localPosition is set, so the coordinates that follow are
        // relative to TableBg.
        go.transform.parent = TableBg.transform;

        if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
        {
            y = 5.33f;
            go.transform.localPosition = new Vector3(offset, y, 0);
            go.transform.localScale = new Vector3(0.3128602f, 0.3128602f, 0.3128602f);

        }
        else
        {
            go.transform.localPosition = new Vector3(offset, y, 0);
            go.transform.localScale = new Vector3(0.281856f, 0.281856f, 0.281856f);
        }
        //Get CustomerController
        CustomerController goCC = go.GetComponent<CustomerController>();
		goCC.mySeat = seatIndex;
        goCC.destination = pos;
        goCC.custOffset = offset;
        // The start position is then overridden to x = 10 or -10 by side, so offset only decides
        // the side and is passed on as custOffset. Example: offset 15 outside Christmas gives a
        // start of (10, 9, 0).
        if (goCC.custOffset == 15)
        {
            go.transform.localPosition = new Vector3(10f, y, 0f);
        }
        else
        {
            go.transform.localPosition = new Vector3(-10f, y, 0f);
        }
		CurrentlyAvailableCustomers.Add(goCC);
    }

    /// <summary>
    /// Reopens the spawn gate after delay seconds: 3 on Normal, 1 on Hard, otherwise the value Init
    /// set. WaitForSeconds uses scaled time, so a timeScale of 0 keeps the gate closed.
    /// </summary>
    IEnumerator ReactiveCustomerCreation()
    {
        if(MyConstants.DIFFICULTY == "Normal")
        {
            delay = 3;
        }
        if (MyConstants.DIFFICULTY == "Hard")
        {
            delay = 1;
        }
        yield return new WaitForSeconds(delay);
        canCreateNewCustomer = true;
    }

	/// <summary>
	/// Sorts the caller's list in place by ascending currentCustomerPatience and returns that same
	/// list, so the least patient customer comes first; an empty list comes back unchanged.
	/// </summary>
	public List<CustomerController> GetSortedCustomerList(List<CustomerController> custList)
    {
        custList.Sort((f1, f2) => f1.currentCustomerPatience.CompareTo(f2.currentCustomerPatience));
		return custList;
    }

    public void AddCustomerToQueue(int ID)
    {
        // Puts the prefab with this index back into the spawn pool; ID must be a valid index of
        // Customers, and calling twice adds it twice.
        TempCustomers.Add(Customers[ID].gameObject);
    }

    /// <summary>
    /// For each order-popup child with an ID_Holder, looks up its store item by ID and, if
    /// upgraded, shows orderUpgradeSPR at the current upgrade level; level 2 shows element 2, so
    /// the array needs an entry for every reachable level. Nothing changes when StoreController has
    /// no instance.
    /// </summary>
    public void UpdateCustomerPopUpLayOut()
    {
        for (int i = 0; i < customerOrderProducts.Length; i++)
        {
            for (int j = 0; j < customerOrderProducts[i].transform.childCount; j++)
            {
                if (customerOrderProducts[i].transform.GetChild(j).gameObject.GetComponent<ID_Holder>() != null && StoreController.Instance != null)
                {
                    if (StoreController.Instance.StoreItemArray[customerOrderProducts[i].transform.GetChild(j).gameObject.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                    {
                        customerOrderProducts[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = customerOrderProducts[i].transform.GetChild(j).gameObject.GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[customerOrderProducts[i].transform.GetChild(j).gameObject.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the same upgrade-sprite rule to ingredient objects, except that Breakfast
    /// ingredients use the first SpriteRenderer found on the object or its children, while other
    /// categories need one on the object itself.
    /// </summary>
    public void UpdateOrderLayOut()
    {
        for (int i = 0; i < orderIngredients.Length; i++)
        {
            // Without a store instance no ingredient is changed.
            if (StoreController.Instance != null)
            {
                if (StoreController.Instance.StoreItemArray[orderIngredients[i].GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                {
                    if (MyConstants.CATEGORY != MyConstants.CATEGORY_BREAKFAST)
                    {
                        if (orderIngredients[i].GetComponent<SpriteRenderer>() != null)
                        {
                           
                            orderIngredients[i].GetComponent<SpriteRenderer>().sprite = orderIngredients[i].GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[orderIngredients[i].GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                        }
                    }
                    else if(MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
                    {
                        if (orderIngredients[i].GetComponentInChildren<SpriteRenderer>() != null)
                        {
                            orderIngredients[i].GetComponentInChildren<SpriteRenderer>().sprite = orderIngredients[i].GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[orderIngredients[i].GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pausing reuses gameIsFinished, which stops Update from spawning; the guard ignores taps once
    /// the round has ended or while already paused, and Time.timeScale is left as it is.
    /// </summary>
    public void PauseClicked()
    {
        if (!gameIsFinished)
        {
            gameIsFinished = true;
            PauseButton.GetComponent<Animator>().SetTrigger("JellyAnimation");
            PauseButton.GetComponent<Button>().interactable = false;
            Singleton<PopupAnimation>.Instance.PopUpMoveIn(PausePanel.transform.GetChild(0).gameObject);
            AdsController._ads.SHOW_ON_PAUSE_AD();
        }
    }

    /// <summary>
    /// Reverses PauseClicked and lets GamePlayBoostController recheck boost selection before the
    /// pause panel scales out.
    /// </summary>
    public void ResumeClicked()
    {
        gameIsFinished = false;
        PauseButton.GetComponent<Button>().interactable = true;
        Singleton<GamePlayBoostController>.Instance.CheckIfBoostIsSelectedOrNot();
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", PausePanel.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Quitting goes through the confirmation popup instead of leaving directly.
    /// </summary>
    public void ToTheCityClicked()
    {
        SoundController.Instance.TapSound();
        QuitConfirmationPopupEnable();
    }
    /// <summary>
    /// Returns from the settings tab to the pause tab and restores the tab's clickable sprite with
    /// white label text.
    /// </summary>
    public void BackButtonClicked()
    {
        pausePanel.SetActive(true);
        settingPanel.SetActive(false);
        settingTabImg.sprite = settingClickable;
        settingTabImg.transform.GetChild(0).GetComponent<Text>().color = Color.white;
    }
    public void SettingClicked()
    {
        pausePanel.SetActive(false);
        settingPanel.SetActive(true);
        settingTabImg.sprite = settingDefault;
        // Label colour RGB 176, 84, 0, divided by 255 into the 0 to 1 range that Color expects.
        settingTabImg.transform.GetChild(0).GetComponent<Text>().color = new Color(176f / 255f, 84f / 255f, 0f);
    }

    /// <summary>
    /// Ends the round as a loss: locks the three gameplay buttons, spends a life, shows the fail
    /// panel with its backdrop, stops background music and schedules the fail ad; Christmas rounds
    /// also call SetCheckPoints on the fail checkpoint controller.
    /// </summary>
    public void LevelFailPopupEnable()
    {
        pauseBtn.interactable = false;
		dazzlerBtn.interactable = false;
		cupCakeBtn.interactable = false;
        Debug.Log("LEVEL FAILED !!!!!!");
        CurrencyController.Instance.UseLife();
        LevelFailScriptHolder.SetActive(true);
        if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
        {
            _LevelFailCheckPointController.SetCheckPoints();
        }

        Analytics.CustomEvent("Level-" + CurrencyController.Instance.CurrentLevel + "-" + MyConstants.SUB_LEVEL_NO + " Fail", null);
        FirebaseAnalytics.LogEvent("GamePlay", "Fail", "Level-" + CurrencyController.Instance.CurrentLevel);
        Singleton<PopupAnimation>.Instance.PopUpMoveInSPR(LevelFailPanel.transform.GetChild(0).gameObject, levelFailTransparentBg);
        DecreaseGamePlayVolume();
        SoundController.Instance.LevelFailedSound();
        // The ad waits 0.5 s of scaled time, so it fires only while timeScale is above zero.
        StartCoroutine(ShowAd(false));
    }

    /// <summary>
    /// Shows the success or fail ad half a second later, as chosen by isSuccess.
    /// </summary>
    IEnumerator ShowAd(bool isSuccess)
    {
        yield return new WaitForSeconds(0.5f); if (!isSuccess)
        {
            AdsController._ads.SHOW_ON_FAIL();
        }
        else
        {
            AdsController._ads.SHOW_ON_SUCCESS();
        }



    }

    /// <summary>
    /// Christmas and any other category leave ASSET_LOADING_SCREEN unchanged; timeScale is then
    /// restored so the loading scene runs at normal speed.
    /// </summary>
    public void LevelFailPopupDisable()
    {
        // The loading screen art follows the category.
        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Donut";
            
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Burger";
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Breakfast";
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Steak";
        }
        Time.timeScale = 1f;
        ActiveLoading();
    }

    /// <summary>
    /// Ends the round as a win and writes progress. Outside bonus levels it grants a comment card
    /// if the sub-level has one, advances the level only after sub-level 0 while CurrentLevel is
    /// below MaxLevels, and records extra-shift plays by category. It then adds the round's coins,
    /// shows the panel and schedules the success ad, appending a numbered marker to testTxt after
    /// each step.
    /// </summary>
    public void LevelCompletePopupEnable()
    {
		pauseBtn.interactable = false;
		dazzlerBtn.interactable = false;
		cupCakeBtn.interactable = false;
        Debug.Log("LEVEL COMPLETE !!!!!!");
        testTxt.text = testTxt.text + " ==> 1 ";
        if (!BonusLevelController.Instance.isBonusLevel)
        {

            testTxt.text = testTxt.text + " ==> 2 ";
            // LEVEL_NO is 1-based, hence the -1, while SUB_LEVEL_NO indexes subLevel directly.
            if (LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].haveCommentCard)
            {
                testTxt.text = testTxt.text + " ==> 3 ";
                CurrencyController.Instance.AddCommentCard(1);
                CurrencyController.Instance.SaveCurrency();
            }
            Debug.Log("MyConstants.SUB_LEVEL_NO ===> " + MyConstants.SUB_LEVEL_NO);

            testTxt.text = testTxt.text + " ==> 4 ";
            // Finishing sub-level 2 adds one to achievement 12.
            if (MyConstants.SUB_LEVEL_NO == 2)
            {
                testTxt.text = testTxt.text + " ==> 5 ";
                CurrencyController.Instance.UpdateAchievements(12, 1);
            }


            Analytics.CustomEvent("Level-" + CurrencyController.Instance.CurrentLevel + "-" + MyConstants.SUB_LEVEL_NO + " Complete", null);
            FirebaseAnalytics.LogEvent("GamePlay", "Complete", "Level-" + CurrencyController.Instance.CurrentLevel);
            Debug.Log("Current Level ::: "+CurrencyController.Instance.CurrentLevel + "MAX LEVELS ::: "+MaxLevels);
            // Advancement happens only when sub-level 0 is finished, so CurrentLevel rises by at
            // most one per completion.
            if (MyConstants.SUB_LEVEL_NO == 0 && CurrencyController.Instance.CurrentLevel < MaxLevels)
            {
                Debug.Log("Current Level 11111 ::: " + CurrencyController.Instance.CurrentLevel);
                testTxt.text = testTxt.text + " ==> 6 ";
                // Extra shifts outside Christmas finish without moving CurrentLevel.
                if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS && !MyConstants.IS_EXTRA_SHIFT)
                {
                    CurrencyController.Instance.CurrentLevel += 1;
                }
                else if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
                {
                    // The checkpoint test uses the value before the increment. Example: at
                    // CurrentLevelChristmas 10, EventCheckPoint rises and its completion flag is
                    // stored, then the level becomes 11; at 11 only the level rises.
                    if (CurrencyController.Instance.CurrentLevelChristmas % 5 == 0)
                    {
                        CurrencyController.Instance.EventCheckPoint += 1;
                        CurrencyController.Instance.SaveCurrency();
                        MyUtils.SetBool("CheckPointLevelCompleted" + CurrencyController.Instance.EventCheckPoint, true);
                    }
                    CurrencyController.Instance.CurrentLevelChristmas += 1;
                    CurrencyController.Instance.SaveCurrency();
                    _LevelCompleteCheckPointController.LevelCompleteSetCheckPoint();
                }
            }
            testTxt.text = testTxt.text + " ==> 7 ";
            // Marks the category's extra shift as played; the save below persists it together with
            // any level change.
            if(MyConstants.IS_EXTRA_SHIFT && MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
            {
                CurrencyController.Instance.IsExtraShiftDonutPlayed = true;
            }
            else if (MyConstants.IS_EXTRA_SHIFT && MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER)
            {
                CurrencyController.Instance.IsExtraShiftBurgerPlayed = true;
            }
            else if (MyConstants.IS_EXTRA_SHIFT && MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
            {
                CurrencyController.Instance.IsExtraShiftBreakfastPlayed = true;
            }
            else if (MyConstants.IS_EXTRA_SHIFT && MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
            {
                CurrencyController.Instance.IsExtraShiftSteakPlayed = true;
            }
            CurrencyController.Instance.SaveCurrency();
        }
        testTxt.text = testTxt.text + " ==> 8 ";
        // Boost achievements count on bonus levels too, since this call sits outside the bonus
        // check.
        UpdateAchievements();
        testTxt.text = testTxt.text + " ==> 17 ";
        SelectionManager.isLandFromGp = "Gp";
        testTxt.text = testTxt.text + " ==> 18 ";
        testTxt.text = testTxt.text + " ==> 19 ";
        LevelCompleteScriptHolder.SetActive(true);
        testTxt.text = testTxt.text + " ==> 20 ";
        Singleton<PopupAnimation>.Instance.PopUpMoveInSPR(LevelCompletePanel.transform.GetChild(0).gameObject, levelCompleteTransparentBg);
        testTxt.text = testTxt.text + " ==> 30 ";
        DecreaseGamePlayVolume();
        SoundController.Instance.LevelCompleteSound();

        testTxt.text = testTxt.text + " ==> 31 ";
        Debug.Log("TEMP CURRENT COUNT :::: " + TopBarController.temp_CurrentCount);
        // The coins added equal TopBarController.temp_CurrentCount, and they go to the Christmas
        // balance only in Christmas rounds.
        if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
        {
            CurrencyController.Instance.AddCoins(TopBarController.temp_CurrentCount);
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
        {
            CurrencyController.Instance.AddCoinsChristmas(TopBarController.temp_CurrentCount);
        }
        testTxt.text = testTxt.text + " ==> 32 ";
        if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS && !BonusLevelController.Instance.isBonusLevel)
        {
            if (LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].haveCommentCard)
            {
                testTxt.text = testTxt.text + " ==> 33 ";
                LevelInfoController.Instance.levels[MyConstants.LEVEL_NO - 1].HaveGotCommentCard = true;
            }
            testTxt.text = testTxt.text + " ==> 34 ";
            // Sub-level progress stops at 4 and is skipped for extra shifts. CurrentLevel may
            // already have been raised above, so the MaxLevels test sees the new value. Example:
            // MaxLevels 20 and CurrentLevel 19 on sub-level 0 become 20, and IsFinalLevelAnim is
            // set.
            if (!MyConstants.IS_EXTRA_SHIFT && LevelInfoController.Instance.levels[MyConstants.LEVEL_NO - 1].SubLevelNo < 4)
            {
                testTxt.text = testTxt.text + " ==> 35 ";
                if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
                {
                    LevelInfoController.Instance.levels[MyConstants.LEVEL_NO - 1].SubLevelNo += 1;
                }
                if(CurrencyController.Instance.CurrentLevel >= MaxLevels)
                {
                    MyUtils.SetBool("IsFinalLevelAnim",true);
                }
                DataControl.Instance.SaveGame();
            }
        
        }

        testTxt.text = testTxt.text + " ==> 36 ";

        StartCoroutine(ShowAd(true));
    }

    public void LevelCompletePopupDisable()
    {
        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Donut";
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Burger";
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Breakfast";
        }
        else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
        {
            MyConstants.ASSET_LOADING_SCREEN = "Steak";
        }

        Time.timeScale = 1f;
        ActiveLoading();
    }

    /// <summary>
    /// Stops every background music source outright instead of changing its volume; nothing in this
    /// class restarts them.
    /// </summary>
    public void DecreaseGamePlayVolume()
    {
        for (int i = 0; i < SoundController.Instance.bgMusics.Length; i++)
        {
           SoundController.Instance.bgMusics[i].Stop();
        }
    }

    //AchievementsConditions

    public void UpdateAchievements()
    {
        // Adds one to the achievement paired with each boost that was active this round, so
        // several achievements can count in the same round.
        testTxt.text = testTxt.text + " ==> 9 ";
        if (BoostController.isBurnProoferActive)
        {
            testTxt.text = testTxt.text + " ==> 10 ";
            CurrencyController.Instance.UpdateAchievements(1, 1);
        }
        if (isOutOfCustomerBoostEnable)
        {
            testTxt.text = testTxt.text + " ==> 11 ";
            CurrencyController.Instance.UpdateAchievements(2, 1);
        }
        if (isOutOfTimerBoostEnable)
        {
            testTxt.text = testTxt.text + " ==> 12 ";
            CurrencyController.Instance.UpdateAchievements(3, 1);
        }
        if (BoostController.isInstaCookActive)
        {
            testTxt.text = testTxt.text + " ==> 13 ";
            CurrencyController.Instance.UpdateAchievements(9, 1);
        }
        if (BoostController.isPriceDoublerActive)
        {
            testTxt.text = testTxt.text + " ==> 14 ";
            CurrencyController.Instance.UpdateAchievements(10, 1);
        }
        if (GamePlayBoostController.isDazzlerOn)
        {
            testTxt.text = testTxt.text + " ==> 15 ";
            CurrencyController.Instance.UpdateAchievements(11, 1);
        }
        testTxt.text = testTxt.text + " ==> 16 ";
    }

    /// <summary>
    /// Restores normal time, then handles the close as a level failure.
    /// </summary>
    public void HidePopup(GameObject popup)
    {
        Time.timeScale = 1f;
        LevelFailPopupEnable();
	}

	/// <summary>
	/// Only shows the popup; QuitPanelOKClicked and QuitPanelCloseClicked handle the two answers.
	/// </summary>
	public void QuitConfirmationPopupEnable()
	{
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(QuitConfirmationPanel.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Disabling the button first blocks repeat taps that would start loading and spend another
	/// life. Quitting counts as a loss: SelectionManager.isLevelFailed is set to quit and a life is
	/// used after loading starts.
	/// </summary>
	public void QuitPanelOKClicked(Button quitBtn)
	{
		quitBtn.interactable = false;
        Time.timeScale = 1f;
        SelectionManager.isLevelFailed = "quit";
        Analytics.CustomEvent("GamePlayQuit", null);
        // Sends two Firebase events, one carrying the level as a parameter value and one whose
        // event name contains the level number.
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Mainmenudeignevents", "Mainmenupanel", CurrencyController.Instance.CurrentLevel + "");
        FirebaseAnalytics.LogEvent("Level" + CurrencyController.Instance.CurrentLevel +"Quit");
        DecreaseGamePlayVolume();
        ActiveLoading();
        CurrencyController.Instance.UseLife();
    }

	public void QuitPanelCloseClicked()
	{
		QuitPanelCloseGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", QuitConfirmationPanel.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Grants 30 more seconds after time ran out. Resets the order counter and top-bar fill,
	/// reopens spawning, resumes time, restarts the TargetTimer coroutine and saves the currency
	/// change.
	/// </summary>
	public void OutOfTimerOkClicked(int spoons)
    {
        gameIsFinished = false;
        customerOrderCount = 0;
        // The live countdown and MyConstants.COUNT_DOWN both rise by the same amount, so they stay
        // in step.
        Singleton<TopBarController>.Instance.CountDown += 30;
        MyConstants.COUNT_DOWN += 30;
        // Paid from the boost (0 spoons) or from the spoons, not from both.
        if (spoons == 0) CurrencyController.Instance.ExtraTimerCount -= 1;
        CurrencyController.Instance.Spoons -= spoons;
        isOutOfTimerBoostEnable = true;
        targetTimerTopBarImg.fillAmount = 1;
        canCreateNewCustomer = true;
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", OutOfTimePanel.transform.GetChild(0).gameObject);
        Time.timeScale = 1f;
        // Started by name on the Context singleton, so the timer coroutine runs on that object and
        // not on this panel.
        Singleton<Context>.Instance.StartCoroutine("TargetTimer");
        CurrencyController.Instance.SaveCurrency();
    }

    /// <summary>
    /// Grants 3 more seconds of countdown after customers ran out, paid in spoons or, when spoons
    /// is 0, by one extra-customer boost. The order counter wraps to 0 once it reaches the length
    /// of the sub-level's customerCount array. Example: with a length of 6, a count of 6 becomes 0
    /// while 4 stays 4.
    /// </summary>
    public void OutOfCustomerOkClicked(int spoons)
    {
        gameIsFinished = false;
        if (customerOrderCount >= _CustomerOrderManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].customerCount.Length)
        {
            customerOrderCount = 0;
        }
        Singleton<TopBarController>.Instance.CountDown += 3;
        MyConstants.COUNT_DOWN += 3;
        if (spoons == 0) CurrencyController.Instance.ExtraCustomerCount -= 1;
        CurrencyController.Instance.Spoons -= spoons;
        isOutOfCustomerBoostEnable = true;
        canCreateNewCustomer = true;
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", OutOfCustomersPanel.transform.GetChild(0).gameObject);
        Time.timeScale = 1f;
        CurrencyController.Instance.SaveCurrency();
    }

    /// <summary>
    /// Constraint checks run first; only the "nothing" target with the countdown at or below zero
    /// settles the round.
    /// </summary>
    public void CheckForLevelCompletion(string target)
    {
        Target = target;
        Singleton<CommonManager>.Instance.testTxt.text = Singleton<CommonManager>.Instance.testTxt.text + "D6";
        Debug.Log("Constraint Enum Value :::: " + MyConstants.TargetTypeConstraintsEnum);
        // Constraint checks are skipped when the level's constraint type is FALSE.
        if (MyConstants.TargetTypeConstraintsEnum != Helper.TargetTypeConstraintsEnum.FALSE)
        {
            Context.CheckForLevelFail(MyConstants.TargetTypeConstraintsEnum, target, true);
        }
        Singleton<CommonManager>.Instance.testTxt.text = Singleton<CommonManager>.Instance.testTxt.text + "D7";
        if (target == "nothing")
        {
            Singleton<CommonManager>.Instance.testTxt.text = Singleton<CommonManager>.Instance.testTxt.text + "D8";
            if (Singleton<TopBarController>.Instance.CountDown <= 0)
            {
                Singleton<CommonManager>.Instance.testTxt.text = Singleton<CommonManager>.Instance.testTxt.text + "D9";
                // A win needs the goal count reached and none of the burned, trashed or
                // lost-customer flags set; with any of those set, neither branch runs and the
                // round is not settled here.
                if (Singleton<TopBarController>.Instance.currentCount >= MyConstants.GOAL && !Context.isBurned && !Context.isTrashed && !Context.isCustomerLost)
                {
                    gameIsFinished = true;
                    Debug.Log("HERE :::: Target complete");
                    if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT)
                    {
                        // In Donut rounds the trash or burn tutorial overlay is hidden before the
                        // win panel appears.
                        if (GamePlayTutorialController.isTrashTutorialActive)
                        {
                            GamePlayTutorialController.Instance.trashTutorial.transform.parent.parent.GetComponent<Image>().enabled = false;
                        }
                        else if (MyUtils.GetBool("isBurnTutorialActive"))
                        {
                             GamePlayTutorialController.Instance.burnTutorial.SetActive(false);
                            GamePlayTutorialController.Instance.burnTutorial.transform.parent.parent.GetComponent<Image>().enabled = false;
                        }
                    }
                    LevelCompletePopupEnable();
                }
                else if (Singleton<TopBarController>.Instance.currentCount < MyConstants.GOAL && !Context.isBurned && !Context.isTrashed && !Context.isCustomerLost)
                {
                    Debug.Log("HERE :::: Target not complete");
                    // IS_CUSTOMER_OR_TIMER picks the rescue offer, and any other value fails the
                    // level at once.
                    if (MyConstants.IS_CUSTOMER_OR_TIMER == "customer")
                    {
                        

                        gameIsFinished = true;
                        if (GamePlayTutorialController.isTrashTutorialActive || MyUtils.GetBool("isBurnTutorialActive"))
                        {
                            GamePlayTutorialController.Instance.burnTutorial.SetActive(false);
                            GamePlayTutorialController.Instance.burnTutorial.transform.parent.transform.parent.GetComponent<Image>().enabled = false;
                        }
                        Singleton<PopupAnimation>.Instance.PopUpMoveIn(OutOfCustomersPanel.transform.GetChild(0).gameObject);
                        // Passes CUSTOMER_TYPE to the panel's
                        // LevelFailCustomDetails.CheckBoostStatus as the panel moves in.
                        Singleton<CommonManager>.Instance.OutOfCustomersPanel.GetComponent<LevelFailCustomDetails>().CheckBoostStatus(MyConstants.CUSTOMER_TYPE);
                        // IE_PopUpAnimOutCustomer enables the panel's child Animator 0.8 s later.
                        StartCoroutine(IE_PopUpAnimOutCustomer());
                    }
                    else if (MyConstants.IS_CUSTOMER_OR_TIMER == "timer")
                    {
                  

                        gameIsFinished = true;
                        if (GamePlayTutorialController.isTrashTutorialActive || MyUtils.GetBool("isBurnTutorialActive"))
                        {
                            GamePlayTutorialController.Instance.burnTutorial.SetActive(false);
                            GamePlayTutorialController.Instance.burnTutorial.transform.parent.transform.parent.GetComponent<Image>().enabled = false;
                        }
                        Singleton<PopupAnimation>.Instance.PopUpMoveIn(OutOfTimePanel.transform.GetChild(0).gameObject);
                        Singleton<CommonManager>.Instance.OutOfTimePanel.GetComponent<LevelFailCustomDetails>().CheckBoostStatus(MyConstants.TIMER_TYPE);
                        StartCoroutine(IE_PopUpAnimOutTimer());
                    }
                    else
                    {
                        
                        // Time is restored before the fail popup, which waits on scaled time for
                        // its ad.
                        Time.timeScale = 1f;
                        gameIsFinished = true;
                        Debug.Log("HERE :::: Target not complete level fail no more add customer or timer boost");
                        if (GamePlayTutorialController.isTrashTutorialActive || MyUtils.GetBool("isBurnTutorialActive"))
                        {
                            GamePlayTutorialController.Instance.burnTutorial.SetActive(false);
                            GamePlayTutorialController.Instance.burnTutorial.transform.parent.transform.parent.GetComponent<Image>().enabled = false;
                        }
                        LevelFailPopupEnable();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both coroutines enable the first Animator found in their panel after 0.8 s of scaled time.
    /// </summary>
    IEnumerator IE_PopUpAnimOutCustomer()
    {
        yield return new WaitForSeconds(0.8f);
        OutOfCustomersPanel.GetComponentInChildren<Animator>().enabled = true;
    }
    IEnumerator IE_PopUpAnimOutTimer()
    {
        yield return new WaitForSeconds(0.8f);
        OutOfTimePanel.GetComponentInChildren<Animator>().enabled = true;
    }


	/// <summary>
	/// Fills the purchase summary, with the total as the sum (50 previous and 100 purchased show
	/// 150), then moves the popup in.
	/// </summary>
	public void BringInAppSuccessfullPopUp(int previousGems, int purchasedGems)
	{
		Debug.Log("InGPInBring");
        hadGemsTxt.text = "Previous Gems : " + previousGems;
        purchasedGemsTxt.text = "Purchased Gems : " + purchasedGems;
        totalGemsTxt.text = "Total Gems : " + (previousGems + purchasedGems);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(inAppSuccessfullBG.transform.GetChild(0).gameObject);
        Debug.Log("InGPInBring2");
	}
	/// <summary>
	/// Closes the purchase popup: locks its OK button, hides the object and its Image, and leaves
	/// the reset to IE_ChangePopPos. The coroutine runs on this component, so deactivating obj does
	/// not stop it.
	/// </summary>
	public void InAppSuccessfullPopUpNoClicked(GameObject obj)
	{
		purchaseOkBtn.interactable = false;
        Debug.Log("In App Pop Up Ok CLicked1");
        obj.SetActive(false);
        obj.GetComponent<Image>().enabled = false;
        StartCoroutine(IE_ChangePopPos(obj));
        Debug.Log("In App Pop Up Ok CLicked2");
	}

    /// <summary>
    /// After 0.8 s, puts the popup content back at inAppSuccessfullPos, reactivates obj and
    /// re-enables the first Button under it; obj's Image stays disabled.
    /// </summary>
    IEnumerator IE_ChangePopPos(GameObject obj)
    {
        yield return new WaitForSeconds(0.8f);
        inAppSuccessfullBG.transform.GetChild(0).transform.localPosition = inAppSuccessfullPos;
        obj.SetActive(true);
        obj.gameObject.GetComponentInChildren<Button>().interactable = true;
    }

    /// <summary>
    /// Both helpers fire an Animator trigger by name, so obj needs an Animator whose controller
    /// defines that trigger.
    /// </summary>
    public void JellyAnimation(GameObject obj)
    {
        obj.GetComponent<Animator>().SetTrigger("JellyAnimation");
    }

    public void ClickAnimation(GameObject obj)
    {
        obj.GetComponent<Animator>().SetTrigger("ClickAnimation");
    }

    /// <summary>
    /// Shows the loading overlay before asking Loading to change scene; the popup-close and quit
    /// handlers set timeScale to 1 before calling it.
    /// </summary>
    public void ActiveLoading()
    {
        loadingScreen.SetActive(true);
        Singleton<Loading>.Instance.ChangeScene();
    }

    /// <summary>
    /// The shop opens through the popup animator, and CloseShop restores timeScale before scaling
    /// it out.
    /// </summary>
    public void BuyClicked()
    {
        Debug.Log("Show Shop");
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(ShopGO.gameObject);
    }

    public void CloseShop()
    {
        Time.timeScale = 1f;
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", ShopGO);
    }
}
