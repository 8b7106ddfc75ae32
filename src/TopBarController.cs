/*
 * Runs the level's top bar: goal text, progress bar, countdown number, and target and condition
 * icons. Init fills these from MyConstants when the scene starts and hands icon and timer setup to
 * Context. TopBarProgress adds earned coins, tips, likes or dishes to the bar and the goal count,
 * and UpdateCustomerCount takes one off the countdown per customer. TargetTimer counts time down
 * in normal levels, or up to 300 seconds in bonus levels, then ends the level with a complete or
 * fail popup. All of these go through the CountDown property, so the stored value and its text
 * change together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : Singleton<TopBarController>
{
    public GameObject topBarCoin;
    /// <summary>
    /// Backing value of CountDown; set it through the property so the text stays in step.
    /// </summary>
    [SerializeField]
    int countDown = 0;
    #region TargetIcons
    public GameObject barFillGO;
    public Image targetTypeIcon;
    public Image targetIcon;
    public GameObject conditionIcon;

    public Sprite[] targetIconTypeSprites;
    public Sprite[] targetIconSprites;
    public Sprite[] conditionIconSprites;
    public Text targetText;
    public Text countDownText;
    public int currentCount;
    public bool isTimer;
    public bool isTypeIsTimer;
    #endregion

    /// <summary>
    /// Static, so it counts calls to UpdateCustomerCount across all instances, and it only feeds
    /// the debug text.
    /// </summary>
    private static int count;

    #region Properties
    public int CountDown
    {
        set
        {
            // Negative values are stored as -1 and shown as 0; setting -3, for example, stores -1
            // and shows 0. Values of 0 or more are stored and shown as given.
            countDown = (value >= 0) ? value : -1;
            countDownText.text = (value >= 0) ? value.ToString() : "0";
        }
        get
        {
            return countDown;
        }
    }
    #endregion


	// Use this for initialization
	void Start ()
    {
        Debug.Log("Helloo");
        Init();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    #region INIT
    void Init()
    {
        Debug.Log("Helloo1");
        // Bonus levels show a plain count, with both texts moved to fixed spots; other levels show
        // progress as 0/GOAL.
        if (BonusLevelController.Instance.isBonusLevel)
        {
            Debug.Log("Helloo2");
            targetText.transform.localPosition = new Vector3(169.5f, 8.5f, 0f);
            countDownText.transform.localPosition = new Vector3(23.1f, 8.5f, 0f);
            targetText.text = "0";

        }
        else
        {
            Debug.Log("Hello3");
            targetText.text = "0"+"/" + MyConstants.GOAL;
        }
        Debug.Log("COUNT DOWN ::: " + MyConstants.COUNT_DOWN);
        CountDown = MyConstants.COUNT_DOWN;
        Debug.Log("COUNT DOWN 12123::: " + CountDown);
        currentCount = 0;
        // temp_CurrentCount is static, so it is reset here on each start.
        temp_CurrentCount = 0;
        SetTargetIcon(targetIcon,true);
        Debug.Log("Helloo4");
        if (MyConstants.TargetTypeTimerEnum != Helper.EnumTargetTypeTimer.FALSE)
        {
            Context.CheckForTimer(MyConstants.TargetTypeTimerEnum);
        }
        Debug.Log("Helloo5");
        if (!BonusLevelController.Instance.isBonusLevel)
        {
            ConditonsCheck(conditionIcon);
        }
        else
        {
            // Bonus levels always show condition sprite 3 and make the condition holder visible.
            conditionIcon.GetComponent<UnityEngine.UI.Image>().sprite = conditionIconSprites[3];
            conditionIcon.transform.parent.gameObject.SetActive(true);
        }
        Debug.Log("Helloo6");
    }

    public void SetTargetIcon(Image spr,bool isCalledFromStart)
    {
        Debug.Log("Helloo411");
        Context.SetTargetImg(MyConstants.TargetTypeProgressUpdateEnum, spr, isCalledFromStart);
    }

    public void ConditonsCheck(GameObject obj)
    {
        if (MyConstants.TargetTypeConstraintsEnum != Helper.TargetTypeConstraintsEnum.FALSE)
        {
            Context.CheckCondition(MyConstants.TargetTypeConstraintsEnum, obj);
        }
        else
        {
           // With no constraint set, the condition icon's parent is hidden.
           obj.transform.parent.gameObject.SetActive(false);
        }

    }

    #endregion

    #region Barprogress
    public static int temp_CurrentCount = 0;
    public void TopBarProgress (int coins,string type,bool isTypeCoins)
    {
        Debug.Log("TYPE : " + type);
        // The fraction of the goal this amount is worth; with GOAL 200, a gain of 50 widens the
        // bar by 0.25.
        float factor =(float) coins / (float)MyConstants.GOAL;
        Debug.Log("factor :" + factor);
        // Coins and tips move the bar only when isTypeCoins is true, while likes and dishes always
        // do. The width is then capped at 1.
        if (isTypeCoins && (type == "Coins" || type == "Tip"))
        {
            barFillGO.transform.localScale = new Vector3(barFillGO.transform.localScale.x + factor, 1, 1);
        }
        else if (type == "Likes" || type == "Dish")
        {
            barFillGO.transform.localScale = new Vector3(barFillGO.transform.localScale.x + factor, 1, 1);
        }
       
        if(barFillGO.transform.localScale.x > 1)
        {
            barFillGO.transform.localScale = Vector3.one;
        }
        // currentCount takes dishes, likes and coins but not tips. temp_CurrentCount adds a flat
        // 10 per dish or like and the full amount for anything else. Every amount that isn't a
        // dish or like also counts toward achievement 7.
        if (type == "Dish" || type == "Likes")
        {
            currentCount += coins;
            Debug.Log("LIKE COUNT");
            temp_CurrentCount += 10;
        }else
        {
            if (type == "Coins")
            {
                currentCount += coins;
            }
            temp_CurrentCount += coins;
            CurrencyController.Instance.UpdateAchievements(7, coins);
        }

        if (!BonusLevelController.Instance.isBonusLevel)
        {
            targetText.text = currentCount + "/" + MyConstants.GOAL;
        }
        else
        {
             targetText.text = currentCount + "";

        }

  
    }
    #endregion

    #region InitCountDown
    public void UpdateCustomerCount()
    {
        Debug.Log("yaha q arha hai");
        count++;
        Text debugText = Singleton<CommonManager>.Instance.testTxt1;
        debugText.text = debugText.text + "(CountDown :" + CountDown + " Count : " +count + ") ";
        // Each customer takes one off the countdown; below 0 the setter stores -1 and the text
        // stays at 0.
        CountDown--;
        Debug.Log("Count Down:::" + CountDown);
    }

    IEnumerator TargetTimer()
    {
        isTimer = false;
        // Works on a float copy so fractions of a second add up across frames, and CountDown is
        // rounded from it each frame.
        float seconds = CountDown;

        if (!BonusLevelController.Instance.isBonusLevel)
        {
            // The loop ends once the rounded value reaches 0, which happens when seconds falls to
            // 0.5 or below.
            while (CountDown > 0)
            {
                // The countdown follows real seconds, whatever the target frame rate.
                seconds -= Time.deltaTime;
                CountDown = (int)Mathf.Round(seconds);
                yield return 0;
            }

            if (CountDown <= 0)
            {
                // Ends play and stops new customers before deciding the result.
                CommonManager.gameIsFinished = true;
                Singleton<CommonManager>.Instance.canCreateNewCustomer = false;
                // Reaching GOAL wins: customers leave one by one, 0.2 seconds apart, and the
                // complete popup opens 5 seconds later.
                if (Singleton<TopBarController>.Instance.currentCount >= MyConstants.GOAL)
                {
                    Debug.Log("Level Finished");

                    for (int i = 0; i < Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers.Count; i++)
                    {
                        Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers[i].requestBubble.SetActive(false);
                        StartCoroutine(Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers[i].Leave(false));
                        yield return new WaitForSeconds(.2f);
                    }

                    yield return new WaitForSeconds(5);

                    Singleton<CommonManager>.Instance.LevelCompletePopupEnable();
                }
                else
                {
                    Debug.Log("Level Failed");
                    // A miss picks the fail popup by level mode: out of customers or out of time.
                    // Any other mode runs the same customer exit, followed by the general fail
                    // popup.
                    if (MyConstants.IS_CUSTOMER_OR_TIMER == "customer")
                    {
                        Singleton<PopupAnimation>.Instance.PopUpMoveIn(Singleton<CommonManager>.Instance.OutOfCustomersPanel.transform.GetChild(0).gameObject);
                        Singleton<CommonManager>.Instance.OutOfCustomersPanel.GetComponent<LevelFailCustomDetails>().CheckBoostStatus(MyConstants.CUSTOMER_TYPE);
                        // The panel's animator is enabled after a 0.8 second wait that follows the
                        // move-in.
                        yield return new WaitForSeconds(.8f);
                        Singleton<CommonManager>.Instance.OutOfCustomersPanel.GetComponentInChildren<Animator>().enabled = true;
                        CommonManager.gameIsFinished = true;
                    }
                    else if (MyConstants.IS_CUSTOMER_OR_TIMER == "timer")
                    {
                        Singleton<PopupAnimation>.Instance.PopUpMoveIn(Singleton<CommonManager>.Instance.OutOfTimePanel.transform.GetChild(0).gameObject);
                        Singleton<CommonManager>.Instance.OutOfTimePanel.GetComponent<LevelFailCustomDetails>().CheckBoostStatus(MyConstants.TIMER_TYPE);
                        yield return new WaitForSeconds(.8f);
                        Singleton<CommonManager>.Instance.OutOfTimePanel.GetComponentInChildren<Animator>().enabled = true;
                        CommonManager.gameIsFinished = true;
                    }
                    else 
                    {
                        for (int i = 0; i < Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers.Count; i++)
                        {
                            Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers[i].requestBubble.SetActive(false);
                            StartCoroutine(Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers[i].Leave(false));
                            yield return new WaitForSeconds(.2f);
                        }

                        yield return new WaitForSeconds(5);
                        Singleton<CommonManager>.Instance.LevelFailPopupEnable();
                    }
                }
                Debug.Log("Timer Finished!");
            }
        }
        else
        {
            // Bonus levels count up instead: CountDown rises each frame and the bar grows by
            // deltaTime / 300, so it fills at 300 seconds, when the level completes.
            while(CountDown < 300)
            {
                if(barFillGO.transform.localScale.x < 1 && BonusLevelController.Instance.isBonusLevel)
                {
                    float factor = Time.deltaTime / 300;
                    barFillGO.transform.localScale = new Vector3(barFillGO.transform.localScale.x + factor, 1, 1);
                    if (barFillGO.transform.localScale.x > 1)
                    {
                        barFillGO.transform.localScale = Vector3.one;
                    }
                }
                seconds += Time.deltaTime;
                CountDown = (int)Mathf.Round(seconds);

                yield return 0;
            }
            if (CountDown >= 300)
            {
                CommonManager.gameIsFinished = true;

                Singleton<CommonManager>.Instance.LevelCompletePopupEnable();
            }
        }
    }
    #endregion
}
