/*
 * Routes each level's goal rules by an integer title type. Start resets the three static failure
 * flags and fills a static dictionary that maps the keys 1 to 25 to strategy objects. Each static
 * entry point (SetUI, ProgressUpdate, CheckCondition, CheckForTimer and the rest) looks up the
 * strategy for the given title and forwards the call to it. The instance methods do the concrete
 * work: they set goal sprites and constraint badges, add coin, dish and like progress to the top
 * bar, and price dishes from store data. They also end the level on a constraint breach, and
 * TargetTimer runs the level clock and decides between completing and failing the level. The
 * static entry points can only be used after Start has filled the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Context : Singleton<Context>
{
	/// <summary>
	/// Values 1 to 25 equal the dictionary keys added in Start, so casting a member to int selects
	/// the strategy registered under that number.
	/// </summary>
	public enum targetTypes
	{
		Type1 = 1,//COINS
		Type2 = 2,//DISHES
		Type3 = 3,//LIKE
		Type4 = 4,//TIMED COINS
		Type5 = 5,//TIMED DISHES
		Type6 = 6,//COINS WITHOUT LOOSING CUSTOMERS
		Type7 = 7,//DISHES WITHOUT LOOSING CUSTOMERS
		Type8 = 8,//TIMED COINS WITHOUT LOOSING CUSTOMERS
		Type9 = 9,//COINS WITHOUT TRASHING
		Type10 = 10,//DISHES WITHOUT TRASHING
		Type11 = 11,//TIMED COINS WITHOUT TRASHING
		Type12 = 12,//COINS WITHOUT BURNING FOOD
		Type13 = 13,//DISHES WITHOUT BURNING FOOD
		Type14 = 14,//LIKES WITHOUT BURNING FOOD
		Type15 = 15,//DONUTS BONUS LEVEL
		Type16 = 16,//TIMED COINS WITHOUT BURNING FOOD
		Type17 = 17,//TIMED DISHES WITHOUT BURNING FOOD
		Type18 = 18,//TIMED COINS WITHOUT TRASHING AND WITHOUT LOOSING CUSTOMERS
		Type19 = 19,//TIMED DISHES
		Type20 = 20,//COINS WITHOUT TRASHING AND WITHOUT BURNING
		Type21 = 21,//TIMED COINS WITHOUT TRASHING AND LOOSING CUSTOMERS
		Type22 = 22,//COINS WITHOUT TRASHING AND LOOSING CUSTOMERS
		Type23 = 23,//LIKES WITHOUT TRASHING AND LOOSING CUSTOMERS
		Type24 = 24,//DISHES WITHOUT BURNING
		Type25 = 25//TIMED DISHES WITHOUT BURNING
	}

	public enum TargetTypeProgressUpdateEnum
	{
		ProgressType1 = 1,//COINS
		ProgressType2 = 2,//DISHES
		ProgressType3 = 3//LIKE
	}

	public enum TargetTypeTimerEnum
	{
		Default = 0,
		TimerType = 1 //COINS
	}

	public enum TargetTypeContraintsEnum
	{
		Default = 0,
		ConstraintTypeDontLoose = 1,//COINS WITHOUT LOOSING CUSTOMERS
		ConstraintTypeDontBurn = 2,//COINS WITHOUT BURNING FOOD
		ConstraintTypeDontTrash = 3//COINS WITHOUT TRASHING
	}

	public Image targetImg;
	public Sprite[] goalFirstBoxSprites;
	public GameObject TimerGO;
	public GameObject DontLooseCustomerGO;
	public GameObject NoTrashGO;
	public GameObject DontBurnFood;
	public GameObject bonusLevelScreenShot;
	public GameObject rewardsTag;
	/// <summary>
	/// Static so they can be read without the instance. DontBurn, DontLoose and Trash set these
	/// flags to true, and Start resets them to false.
	/// </summary>
	public static bool isBurned;
	public static bool isCustomerLost;
	public static bool isTrashed;
	/// <summary>
	/// Holds the last price GetCost computed, before any doubling from the price booster.
	/// </summary>
	int priceLocal;
	public GameObject dontLooseTutorialPanel;
	public GameObject dontBurnTutorialPanel;
	public GameObject dontTrashTutorialPanel;
	public GameObject TransBG;
	public GameObject secondChancePanel;
	public GameObject buyGemsPanel;

	/// <summary>
	/// The dictionary is static, so one table is shared by every Context instance and survives
	/// scene reloads until Start rebuilds it.
	/// </summary>
	private static Dictionary<int, StrategyPattern> _strategies = new Dictionary<int, StrategyPattern>();

	void Start()
	{
		isBurned = false;
		isTrashed = false;
		isCustomerLost = false;

		// Clear is required because the dictionary is static. Running Start again would otherwise
		// make Add throw ArgumentException on key 1, which is already present.
		_strategies.Clear();

		_strategies.Add(1, new Type1TitleStrategy());
		_strategies.Add(2, new Type2TitleStrategy());
		_strategies.Add(3, new Type3TitleStrategy());
		_strategies.Add(4, new Type4TitleStrategy());
		_strategies.Add(5, new Type5TitleStrategy());
		_strategies.Add(6, new Type6TitleStrategy());
		_strategies.Add(7, new Type7TitleStrategy());
		_strategies.Add(8, new Type8TitleStrategy());
		_strategies.Add(9, new Type9TitleStrategy());
		_strategies.Add(10, new Type10TitleStrategy());
		_strategies.Add(11, new Type11TitleStrategy());
		_strategies.Add(12, new Type12TitleStrategy());
		_strategies.Add(13, new Type13TitleStrategy());
		_strategies.Add(14, new Type14TitleStrategy());
		_strategies.Add(15, new Type15TitleStrategy());
		_strategies.Add(16, new Type16TitleStrategy());
		_strategies.Add(17, new Type17TitleStrategy());
		_strategies.Add(18, new Type18TitleStrategy());
		_strategies.Add(19, new Type19TitleStrategy());
		_strategies.Add(20, new Type20TitleStrategy());
		_strategies.Add(21, new Type21TitleStrategy());
		_strategies.Add(22, new Type22TitleStrategy());
		_strategies.Add(23, new Type23TitleStrategy());
		_strategies.Add(24, new Type24TitleStrategy());
		_strategies.Add(25, new Type25TitleStrategy());
	}

	// Title type-1
	public static void SetUI(int title)
	{
		// The indexer throws KeyNotFoundException for a title outside 1 to 25, or when Start has
		// not yet filled the dictionary.
		_strategies[title].SetUI();
	}

	/// <summary>
	/// The setup methods read goalFirstBoxSprites at indices 0, 2 and 3, so the array needs at
	/// least four entries.
	/// </summary>
	public void SetUpUIType1() // coins
	{
		targetImg.sprite = goalFirstBoxSprites[0];
	}
	public void SetUpUIType2() // dishes
	{
		targetImg.sprite = goalFirstBoxSprites[2];
	}
	public void SetUpUIType3() // like
	{
		targetImg.sprite = goalFirstBoxSprites[3];
	}
	public void SetUpUIType4() // timed coins
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		// None of the setup methods deactivate a badge, so any badge a level should not show must
		// start inactive in the scene.
		TimerGO.SetActive(true);
	}
	public void SetUpUIType5() // timed like
	{
		targetImg.sprite = goalFirstBoxSprites[3];
		TimerGO.SetActive(true);
	}
	public void SetUpUIType6() // coins without losing Customer
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		DontLooseCustomerGO.SetActive(true);
	}
	public void SetUpUIType7() // dishes without losing Customer
	{
		targetImg.sprite = goalFirstBoxSprites[3];
		DontLooseCustomerGO.SetActive(true);
	}
	public void SetUpUIType8() // timed coins without losing Customer
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		TimerGO.SetActive(true);
		DontLooseCustomerGO.SetActive(true);
	}
	public void SetUpUIType9() // coins without trashing
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		NoTrashGO.SetActive(true);
	}
	public void SetUpUIType10() // dishes without trashing
	{
		targetImg.sprite = goalFirstBoxSprites[3];
		NoTrashGO.SetActive(true);
	}
	public void SetUpUIType11() // timed coins without trashing
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		TimerGO.SetActive(true);
		NoTrashGO.SetActive(true);
	}
	public void SetUpUIType12() // coins without burning
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		DontBurnFood.SetActive(true);
	}
	public void SetUpUIType13() // dishes without burning
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		DontBurnFood.SetActive(true);
	}
	public void SetUpUIType14() // like without burning
	{
		targetImg.sprite = goalFirstBoxSprites[3];
		DontBurnFood.SetActive(true);
	}
	public void SetUpUIType15() // donuts bonus level
	{
		// The bonus level hides the whole goal box (the parent of targetImg) instead of choosing a
		// sprite. It then shows all three constraint badges and moves the DontBurnFood parent to
		// local position (-5, 5, 0).
		targetImg.gameObject.transform.parent.gameObject.SetActive(false);
		DontBurnFood.SetActive(true);
		NoTrashGO.SetActive(true);
		DontLooseCustomerGO.SetActive(true);
		DontBurnFood.transform.parent.gameObject.transform.localPosition = new Vector3(-5, 5, 0);
		bonusLevelScreenShot.SetActive(true);
		rewardsTag.SetActive(false);
	}
	public void SetUpUIType16() // timed coins without burning
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		TimerGO.SetActive(true);
		DontBurnFood.SetActive(true);
	}
	public void SetUpUIType17() // timed dishes without burning
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		TimerGO.SetActive(true);
		DontBurnFood.SetActive(true);
	}
	public void SetUpUIType18() // timed without trashing without losing customers
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		TimerGO.SetActive(true);
	}
	public void SetUpUIType19() // timed dish
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		TimerGO.SetActive(true);
		NoTrashGO.SetActive(true);
	}
	public void SetUpUIType20() // timed without trashing, without burning
	{
		targetImg.sprite = goalFirstBoxSprites[2];
		TimerGO.SetActive(true);
		DontLooseCustomerGO.SetActive(true);
	}
	public void SetUpUIType21() // timed without trashing, uncontrolled customer lost
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		DontLooseCustomerGO.SetActive(true);
	}
	public void SetUpUIType22() // without trashing, uncontrolled customer lost
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		NoTrashGO.SetActive(true);
		TimerGO.SetActive(true);
	}
	public void SetUpUIType23() // without trashing, uncontrolled customer lost
	{
		targetImg.sprite = goalFirstBoxSprites[3];
		NoTrashGO.SetActive(true);
		TimerGO.SetActive(true);
	}
	public void SetUpUIType24() // without trashing, uncontrolled customer lost
	{
		targetImg.sprite = goalFirstBoxSprites[0];
		DontLooseCustomerGO.SetActive(true);
	}
	public void SetUpUIType25() // timed dish
	{
		targetImg.sprite = goalFirstBoxSprites[3];
		DontBurnFood.SetActive(true);
		TimerGO.SetActive(true);
	}


	//Title-type-2

	public static void ProgressUpdate(int title, GameObject obj, CustomerController currentCustomer)
	{
		// Forwards a finished order to the title's strategy. obj is the served item and
		// currentCustomer is the customer who received it.
		_strategies[title].ProgressUpdate(obj, currentCustomer);
	}

	public void ProgressUpdateType1(GameObject obj, CustomerController currentCustomer) // coin
	{
		// GetCost already includes the doubler, so the customer's CurrentCost builds up doubled
		// prices while the booster is active. The third TopBarProgress argument is true except on
		// bonus levels.
		int val = GetCost(obj);
		currentCustomer.CurrentCost += val;
		if(!BonusLevelController.Instance.isBonusLevel)
			TopBarController.Instance.TopBarProgress(val, "Coins", true);
		else
			TopBarController.Instance.TopBarProgress(val, "Coins", false);
	}

	public void ProgressUpdateType2() // Dish
	{
		// Each served dish counts as exactly one unit, whatever its contents.
		TopBarController.Instance.TopBarProgress(1, "Dish", false);
	}
	public void ProgressUpdateType3(CustomerController currentCustomer) // Like
	{
		// currentCustomerPatience is a float (it is assigned 30f below), so this is real division.
		// For example, 12 patience left out of 20 gives 0.6, which earns a like; 8 out of 20 gives
		// 0.4, which earns nothing.
		float x = currentCustomer.currentCustomerPatience / currentCustomer.customerPatience;
		if (x >= 0.50f)
		{
			CurrencyController.Instance.UpdateAchievements(5, 1);
			TopBarController.Instance.TopBarProgress(1, "Likes", false);
			StartCoroutine(IE_LikeImgAnim(currentCustomer));
		}
	}
	/// <summary>
	/// Scales the first child of the patience bar fill up to 1.4 over 0.1 s, holds it briefly, then
	/// shrinks it to zero, so it ends up invisible.
	/// </summary>
	IEnumerator IE_LikeImgAnim(CustomerController c)
	{
		iTween.ScaleTo(c.patienceBarFillFG.gameObject.transform.GetChild(0).gameObject, iTween.Hash("scale", new Vector3(1.4f, 1.4f,1.4f), "time", 0.1f, "easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(c.patienceBarFillFG.gameObject.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.1f, "easetype", iTween.EaseType.linear, "islocal", true));
	}

	/// <summary>
	/// Prices a served dish as the IngredientController found on obj or a descendant, plus every
	/// direct child of that ingredient that carries an ID_Holder. For example, a main ingredient
	/// with InitialCoins 10 and one child at upgrade level 2, whose upgrade[1].subItem[0].amount is
	/// 6, gives 16; with the price doubler active, the result is 32.
	/// </summary>
	public int GetCost(GameObject obj)
	{
		if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
		{
			Debug.Log("OBJ " + obj.name);
			// obj must hold an IngredientController on itself or a descendant; otherwise _ing is
			// null and the _ing.name log below throws.
			IngredientController _ing = obj.transform.GetComponentInChildren<IngredientController>();
			int val = 0;
			Debug.Log("ING " + _ing.name);
			// Upgrade level 0 means no upgrade. Level n reads upgrade[n - 1], so the store's
			// upgrade list must have at least n entries.
			int upgradeIndex = StoreController.Instance.StoreItemArray[_ing.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel;
			// With an upgrade, the main ingredient adds its upgrade amount; each child adds its own
			// item's value by its own upgrade level (its InitialCoins without one).
			if (upgradeIndex > 0)
			{
				val += StoreController.Instance.StoreItemArray[_ing.GetComponent<ID_Holder>().ID].upgrade[upgradeIndex - 1].subItem[0].amount;

				// Only direct children are visited, and any child without an ID_Holder adds
				// nothing.
				for (int j = 0; j < _ing.gameObject.transform.childCount; j++)
				{
					if (_ing.gameObject.transform.GetChild(j).GetComponent<ID_Holder>())
					{
						StoreController.Store child = StoreController.Instance.StoreItemArray[_ing.gameObject.transform.GetChild(j).GetComponent<ID_Holder>().ID];
						val += child.CurrentUpgradeLevel > 0 ? child.upgrade[child.CurrentUpgradeLevel - 1].subItem[0].amount : child.InitialCoins;
					}
				}
			}
			else
			{
				// Without an upgrade the main ingredient adds its own InitialCoins; each child still
				// adds its own value.
				val += StoreController.Instance.StoreItemArray[_ing.GetComponent<ID_Holder>().ID].InitialCoins;

				for (int i = 0; i < _ing.gameObject.transform.childCount; i++)
				{
					if (_ing.gameObject.transform.GetChild(i).GetComponent<ID_Holder>())
					{
						StoreController.Store child = StoreController.Instance.StoreItemArray[_ing.gameObject.transform.GetChild(i).GetComponent<ID_Holder>().ID];
						val += child.CurrentUpgradeLevel > 0 ? child.upgrade[child.CurrentUpgradeLevel - 1].subItem[0].amount : child.InitialCoins;
					}
				}
			}
			priceLocal = val;
			Debug.Log("PRICE LOCAL :::" + priceLocal);
		}
		else if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
		{
			Debug.Log("OBJ " + obj.name);
			// The Christmas path ignores store upgrades and sums the price fields set on the
			// ingredient objects themselves.
			IngredientController _ing = obj.transform.GetComponentInChildren<IngredientController>();
			int val = 0;
			val += _ing.price;

			for (int i = 0; i < _ing.gameObject.transform.childCount; i++)
			{
				if (_ing.gameObject.transform.GetChild(i).GetComponent<ID_Holder>())
				{
					// Every child that has an ID_Holder must also have an IngredientController
					// here, or this lookup returns null and throws.
					val += _ing.gameObject.transform.GetChild(i).GetComponent<IngredientController>().price;
				}
			}

			priceLocal = val;
			Debug.Log("PRICE LOCAL VALENTINE:::" + priceLocal);
		}

		// Doubling is applied to the return value only, so priceLocal keeps the undoubled price.
		if (BoostController.isPriceDoublerActive)
			return priceLocal * 2;
		else
			return priceLocal;
	}

	// Title Type - 3

	public static void EnableLikeImage(int title, GameObject obj)
	{
		// Makes the like icon on obj visible through the title's strategy.
		_strategies[title].EnableLikeImage(obj);
	}
	public void EnableLikeImageType3(GameObject obj) // like
	{
		obj.GetComponent<Image>().enabled = true;
	}

	/////////////////////////////
	// Title Type - 5
	public static void ConstraintsLevelFail(int title)
	{
		// Hands a constraint failure to the title's strategy, with no further arguments.
		_strategies[title].ConstraintsLevelFail();
	}
	public static void CheckForLevelFail(int title, string target, bool isGameFinishedOrCustomerLost)
	{
		// target names the event ("customerLost", "burn" or "trash"). The matching handler ignores
		// any other string.
		_strategies[title].CheckForLevelFail(target, isGameFinishedOrCustomerLost);
	}

	/// <summary>
	/// Fails the level at once only in the donut category or on a bonus level; in every other case
	/// this does nothing.
	/// </summary>
	public void DontLooseCustomerFail()
	{
		if(MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel)
        {
			CommonManager.gameIsFinished = true;
			CommonManager.Instance.LevelFailPopupEnable();
		}
	}

	/// <summary>
	/// Setting CommonManager.gameIsFinished freezes TargetTimer, because its loop only yields while
	/// that flag is set. The tutorial panel then takes over from the normal fail flow.
	/// </summary>
	public void DontLoose(string target, bool isGameFinishedOrCustomerLost)
	{
		if (target == "customerLost")
		{
			StartCoroutine(IE_SendCustomersOut());
			isGameFinishedOrCustomerLost = true;
			isCustomerLost = true;
			CommonManager.gameIsFinished = true;
			TransBG.SetActive(true);
			dontLooseTutorialPanel.SetActive(true);
			dontLooseTutorialPanel.GetComponent<Animator>().SetTrigger("dontLoose");
		}

	}

	/// <summary>
	/// Runs the same walk-out as IE_SendCustomersOut, then waits 4 s and opens the level-fail
	/// popup.
	/// </summary>
	IEnumerator IE_SendCustomerOutConstraintFail()
	{
		for (int i = 0; i < CommonManager.Instance.CurrentlyAvailableCustomers.Count; i++)
		{
			CommonManager.Instance.CurrentlyAvailableCustomers[i].requestBubble.SetActive(false);
			StartCoroutine(CommonManager.Instance.CurrentlyAvailableCustomers[i].Leave(false));
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(4f);
		CommonManager.Instance.LevelFailPopupEnable();
	}

	/// <summary>
	/// Starts each customer's Leave with 0.2 s between them. With three customers, the last one
	/// starts leaving 0.4 s after the first.
	/// </summary>
	IEnumerator IE_SendCustomersOut()
	{
		for (int i = 0; i < CommonManager.Instance.CurrentlyAvailableCustomers.Count; i++)
		{
			CommonManager.Instance.CurrentlyAvailableCustomers[i].requestBubble.SetActive(false);
			StartCoroutine(CommonManager.Instance.CurrentlyAvailableCustomers[i].Leave(false));
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Follows the same sequence as DontLoose, but triggers on "burn", sets isBurned and plays the
	/// "dontBurn" animation.
	/// </summary>
	public void DontBurn(string target, bool isGameFinishedOrCustomerLost)
	{
		if (target == "burn")
		{
			// One walk-out coroutine sends every customer out.
			StartCoroutine(IE_SendCustomersOut());
			isGameFinishedOrCustomerLost = true;
			isBurned = true;
			CommonManager.gameIsFinished = true;
			TransBG.SetActive(true);
			dontBurnTutorialPanel.SetActive(true);
			dontBurnTutorialPanel.GetComponent<Animator>().SetTrigger("dontBurn");
		}
	}

	/// <summary>
	/// Follows the same sequence again, triggering on "trash", setting isTrashed and playing the
	/// "dontTrash" animation.
	/// </summary>
	public void Trash(string target, bool isGameFinishedOrCustomerLost)
	{
		if (target == "trash")
		{
			StartCoroutine(IE_SendCustomersOut());
			isGameFinishedOrCustomerLost = true;
			isTrashed = true;
			CommonManager.gameIsFinished = true;
			TransBG.SetActive(true);
			dontTrashTutorialPanel.SetActive(true);
			dontTrashTutorialPanel.GetComponent<Animator>().SetTrigger("dontTrash");
			Debug.Log("Dont Trash Level Fail");
		}
	}

	// Title Type - 6

	public static void AddTip(int title, int tip)
	{
		// Tips are passed to the title's strategy as a whole coin amount.
		_strategies[title].AddTip(tip);
	}

	public void AddTipType1(int tips)
	{
		// Tips count toward coin progress with the same flag value as normal coin income.
		TopBarController.Instance.TopBarProgress(tips, "Coins", true);
	}

	#region Customer Patience
	// Title Type - 7
	public static void RefillPatienceBar(int title, float patience, CustomerController currentCustomer)
	{
		// patience is compared against 0.5 in the like handler, so callers pass it on a 0 to 1
		// scale.
		_strategies[title].RefillCustomerPatience(patience, currentCustomer);
	}

	public void RefillPatienceBarType3(float patience, CustomerController currentCustomer) // like
	{
		// Example: patience 20 and fill 0.7 become 35 clamped to 30, and 1.2 clamped to 1. A value
		// below 0.5 leaves both untouched.
		if (patience >= 0.50f)
		{
			// Patience gains 15 and is capped at 30, and the bar fill gains half and is capped at
			// full, as the patience does.
			currentCustomer.currentCustomerPatience += 15f;
			currentCustomer.currentCustomerPatience = currentCustomer.currentCustomerPatience > 30 ? 30f : currentCustomer.currentCustomerPatience;
			currentCustomer.patienceBarFillFG.fillAmount += 0.50f;
			currentCustomer.patienceBarFillFG.fillAmount = currentCustomer.patienceBarFillFG.fillAmount > 1 ? 1 : currentCustomer.patienceBarFillFG.fillAmount;
		}
	}

	#endregion
	//Title Type - 8
	public static void AddComboReward(int title, int comboReward)
	{
		_strategies[title].AddComboReward(comboReward);
	}
	/// <summary>
	/// Not a recursive call: this overload takes one argument, while the static entry point takes
	/// two.
	/// </summary>
	public void AddComboReward(int comboReward)
	{
		TopBarController.Instance.TopBarProgress(comboReward, "Coins", true);
	}

	// Title Type - 4
	public static void CheckForTimer(int title)
	{
		_strategies[title].CheckForTimer();
	}

	/// <summary>
	/// On normal levels this shows child 0 of the target icon, which is the fill image TargetTimer
	/// drains. On bonus levels it only swaps the sprite.
	/// </summary>
	public void CheckForTimer()
	{
		StartCoroutine(TargetTimer());
		if (!BonusLevelController.Instance.isBonusLevel)
		{
			TopBarController.Instance.targetTypeIcon.sprite = TopBarController.Instance.targetIconTypeSprites[1];
			TopBarController.Instance.targetTypeIcon.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			TopBarController.Instance.targetTypeIcon.sprite = TopBarController.Instance.targetIconTypeSprites[2];
		}
	}

	/// <summary>
	/// Cached by TargetTimer from child 0 of the target icon.
	/// </summary>
	Image timerFillImg;
	IEnumerator TargetTimer()
	{
		// timerCount keeps the starting count so the drain rate stays fixed. seconds is a float
		// accumulator because CountDown is an int and could not hold fractions of a frame's time.
		// For example, starting at 60, after 0.4 s seconds is 59.6 and CountDown shows 60; at 0.6
		// s it shows 59.
		var timerCount = TopBarController.Instance.CountDown;
		timerFillImg = TopBarController.Instance.targetTypeIcon.transform.GetChild(0).GetComponent<Image>();
		TopBarController.Instance.isTimer = false;
		float seconds = TopBarController.Instance.CountDown;
		if (!BonusLevelController.Instance.isBonusLevel)
		{
			// The loop ends once the rounded count reaches 0, which happens when about half a
			// second is still left on seconds.
			while (TopBarController.Instance.CountDown > 0)
			{
				if (!CommonManager.gameIsFinished)
				{
					// The countdown runs in real seconds, whatever the target frame rate.
					seconds -= Time.deltaTime;
					TopBarController.Instance.CountDown = (int)Mathf.Round(seconds);
					// The fill drains by real elapsed time over the starting count; with a start of
					// 60, each real second removes 1/60 of the bar.
					timerFillImg.fillAmount -= (Time.deltaTime * (1f / timerCount));
					yield return 0;
				}
				else
				{
					// While the game is finished, the loop yields every frame without ticking, so
					// the clock stays paused and the coroutine keeps running.
					yield return 0;
				}
			}
			if (TopBarController.Instance.CountDown <= 0)
			{
				CommonManager.gameIsFinished = true;
				CommonManager.Instance.canCreateNewCustomer = false;
				// Reaching the goal when time runs out completes the level, after the customers
				// walk out and a 5 s wait.
				if (TopBarController.Instance.currentCount >= MyConstants.GOAL)
				{
					Debug.Log("Level Finished");

					StartCoroutine(IE_SendCustomersOut());
					yield return new WaitForSeconds(5f);
					CommonManager.Instance.LevelCompletePopupEnable();
				}
				else
				{
					Debug.Log("Level Failed");

					// The fail screen depends on MyConstants.IS_CUSTOMER_OR_TIMER. "customer"
					// opens the out-of-customers panel and "timer" opens the out-of-time panel,
					// each with a boost check and its animator enabled 0.8 s later. Any other
					// value sends the customers out and shows the generic fail popup.
					if (MyConstants.IS_CUSTOMER_OR_TIMER == "customer")
					{
						PopupAnimation.Instance.PopUpMoveIn(CommonManager.Instance.OutOfCustomersPanel.transform.GetChild(0).gameObject);
						CommonManager.Instance.OutOfCustomersPanel.GetComponent<LevelFailCustomDetails>().CheckBoostStatus(MyConstants.CUSTOMER_TYPE);
						CommonManager.gameIsFinished = true;
						yield return new WaitForSeconds(0.8f);
						CommonManager.Instance.OutOfCustomersPanel.GetComponentInChildren<Animator>().enabled = true;
					}
					else if (MyConstants.IS_CUSTOMER_OR_TIMER == "timer")
					{
						PopupAnimation.Instance.PopUpMoveIn(CommonManager.Instance.OutOfTimePanel.transform.GetChild(0).gameObject);
						CommonManager.Instance.OutOfTimePanel.GetComponent<LevelFailCustomDetails>().CheckBoostStatus(MyConstants.TIMER_TYPE);
						CommonManager.gameIsFinished = true;
						yield return new WaitForSeconds(0.8f);
						CommonManager.Instance.OutOfTimePanel.GetComponentInChildren<Animator>().enabled = true;
					}
					else
					{
						StartCoroutine(IE_SendCustomersOut());
						yield return new WaitForSeconds(5f);
						CommonManager.Instance.LevelFailPopupEnable();
					}
				}
			}
		}
		else
		{
			// Bonus levels count up instead of down and complete on reaching 300, with no fail
			// path; the bar grows by the same real-time step divided by 300, so it fills in step
			// with the count.
			while (TopBarController.Instance.CountDown < 300)
			{
				if (TopBarController.Instance.barFillGO.transform.localScale.x < 1f && BonusLevelController.Instance.isBonusLevel)
				{
					// At 60 frames per second, a frame adds about 0.0000556, so the bar reaches
					// full scale after about 300 real seconds, as the count does.
					float progress = Time.deltaTime / 300f;
					TopBarController.Instance.barFillGO.transform.localScale = new Vector3(TopBarController.Instance.barFillGO.transform.localScale.x + progress, 1, 1);
					// Clamps the scale so the final frame's step cannot push the bar past full.
					if(TopBarController.Instance.barFillGO.transform.localScale.x > 1f)
                    {
						TopBarController.Instance.barFillGO.transform.localScale = Vector3.one;
                    }
				}
				seconds += Time.deltaTime;
				TopBarController.Instance.CountDown = (int)Mathf.Round(seconds);
				yield return 0;
			}
			// The bonus level completes as soon as the count reaches 300.
			if (TopBarController.Instance.CountDown >= 300)
			{
				CommonManager.gameIsFinished = true;
				CommonManager.Instance.LevelCompletePopupEnable();
			}
		}
	}


	//Title Type - 2

	public static void SetTargetImg(int title, Image sr, bool isCalledFromStart)
	{
		_strategies[title].SetTargetImg(sr, isCalledFromStart);
	}
	/// <summary>
	/// When called from elsewhere, the icon always becomes sprite 0. When called from start, it
	/// becomes sprite 3 only on a bonus level; on a normal level from start, the sprite is left as
	/// it is.
	/// </summary>
	public void SetTargetImgType1(Image sr, bool isCalledFromStart)
	{
		if (!isCalledFromStart)
		{
			sr.sprite = TopBarController.Instance.targetIconSprites[0];
		}
		else if (isCalledFromStart && BonusLevelController.Instance.isBonusLevel)
		{
			sr.sprite = TopBarController.Instance.targetIconSprites[3];
		}
	}

	public void SetTargetImgType2(Image sr)
	{
		sr.sprite = TopBarController.Instance.targetIconSprites[2];
	}
	/// <summary>
	/// Always sets sprite 1, whatever the value of isCalledFromStart.
	/// </summary>
	public void SetTargetImgType3(Image sr, bool isCalledFromStart)
	{
		sr.sprite = TopBarController.Instance.targetIconSprites[1];
	}
	//Title Type - 2

	public static void CheckCondition(int title, GameObject obj)
	{
		// Each handler swaps the sprite on obj's Image and then activates obj, so obj must carry
		// an Image component.
		_strategies[title].CheckCondition(obj);
	}
	public void CheckconditionType1(GameObject obj)
	{
		// The three condition handlers use conditionIconSprites indices 0, 2 and 1 respectively,
		// so that array needs at least three entries.
		obj.GetComponent<Image>().sprite = TopBarController.Instance.conditionIconSprites[0];
		obj.SetActive(true);
	}
	public void CheckconditionType2(GameObject obj)
	{
		obj.GetComponent<Image>().sprite = TopBarController.Instance.conditionIconSprites[2];
		obj.SetActive(true);
	}
	public void CheckConditionType3(GameObject obj)
	{
		obj.GetComponent<Image>().sprite = TopBarController.Instance.conditionIconSprites[1];
		obj.SetActive(true);
	}
}
