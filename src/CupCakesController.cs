/*
 * Runs the cupcake bakery screen: it unlocks the bakery once enough comment cards are owned, shows
 * the cupcake stock out of a cap of 25, and handles spoon-paid delivery upgrades and cupcake
 * collection. The saved upgrade count in CurrencyController is the index into _cupCakeDetails, so
 * every tier lookup goes through that one number. Spoons, cards, cupcake and delivery counts all
 * live in CurrencyController and are read fresh on each call. CupCakesBuildingUpgrade must run
 * before UpgradeCupCakeLayOut can open the out-of-spoons popup, because only it sets canCallShop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgrade tier of the bakery, set up in the inspector; the tier's position in the array equals
/// the upgrade count it belongs to.
/// </summary>
[System.Serializable]
public class CupCakeDetails
{
    /// <summary>
    /// Spoons charged by UpgradeCupCakeLayOut when upgrading from this tier.
    /// </summary>
    public int SpoonCount;
    public int ProductionTime;
    /// <summary>
    /// Shown as the before and after values in the upgrade popup.
    /// </summary>
    public int IncrementQuantityCount;
    public GameObject UpgradeTicker;
    public Text IncrementQuantityCountTxt;
    public GameObject UpgradeSplit;
    public Sprite CupCakeBoxSPR;
}

public class CupCakesController : Singleton<CupCakesController>
{
    public GameObject CloseButtonGO;
    public GameObject CupCakesPanelParent;

    public Text cardGotCountTxt;
    public Text cardsGotCountCardsTxt;
    public Text cardFindCountTxt;
    public Text CupCakeLeftCountTxt;

    public Image BoxImg;
    public Text SpoonsReqTxt;
    public Text ProductionCountTxt;

    public GameObject CupCakesLocked;
    public GameObject CupCakesUnlockedParent;
    public GameObject IncreaseDeliveryAmountBtn;

    public GameObject CupCakesTopBarGO;
    public GameObject CupCakesTopBarGOLock;

    public GameObject OutOfSpoonsPanel;

    public float timeLeft;
    public GameObject CupCakesTimerBG;
    /// <summary>
    /// Ordered by tier; index 0 is the starting tier and Length - 1 is the last one.
    /// </summary>
    public CupCakeDetails[] _cupCakeDetails;

    int temp;

    public bool isChristmasScreen;

    public Text YouHaveTxt;
    public Text BeforeUpgradeTxt;
    public Text AfterUpgradeTxt;
    public GameObject UpgradeCupCakeGO;

    public GameObject CupCakesFullGO;
    /// <summary>
    /// The Christmas screen only shows the cupcake count, so it skips the unlock check and the card
    /// popup text.
    /// </summary>
    void Start()
    {
        if (!isChristmasScreen)
        {
            CupCakesBuildingUpgrade();
            UpdateCupCakeScreen();
        }
        if (isChristmasScreen)
        {
            UpdateCupCakeText();
        }
    }

    /// <summary>
    /// Shows the unlocked top bar without checking the card count.
    /// </summary>
    public void UpdateCupCakeText()
    {
        CupCakesTopBarGO.SetActive(true);
        CupCakesTopBarGOLock.SetActive(false);

        CupCakeLeftCountTxt.text = CurrencyController.Instance.CupCakeCount + "/25";
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UpdateCupCakeScreen()
    {
        UpdateCardPopUp();
    }

    /// <summary>
    /// Fills the find-cards popup with the owned card count against the unlock threshold, such as
    /// "You Have 5" and " /18 Cards".
    /// </summary>
    public void UpdateCardPopUp()
    {
        int commentCardCount = CurrencyController.Instance.CommentCardCount;
        cardGotCountTxt.text = "You Have " + commentCardCount.ToString();
        cardsGotCountCardsTxt.text = " /" + unlockCupCakeCardCount + " Cards";
        cardFindCountTxt.text = "Find";
    }

    /// <summary>
    /// Plays the panel's jelly animation and starts the PopupAnimation coroutine by name, so
    /// PopUpScaleOut must exist on PopupAnimation for the close to run.
    /// </summary>
    public void UpgradePopUpDisable(GameObject CupCakesPanel)
    {

        CupCakesPanel.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", CupCakesPanel);
    }
    public void FindCardsPopUpDisable(GameObject CupCakesPanel)
    {
        CupCakesPanel.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", CupCakesPanel);
    }
    /// <summary>
    /// The layout is refreshed before the move-in animation starts, so the popup opens with the
    /// current tier values.
    /// </summary>
    public void UpgradePopUpEnable(GameObject CupCakesPanel)
    {
        CupCakesPanelParent.SetActive(true);
        CupCakesPanel.SetActive(true);
        UpdatePopUpLayOut();
        PopupAnimation.Instance.PopUpMoveIn(CupCakesPanel);
    }

    public void UpdatePopUpLayOut()
    {
       
        Debug.Log("Upgrade Count ::: " + CurrencyController.Instance.CurrentCupCakeUpgradeCount);
        YouHaveTxt.text = "You Own : " + CurrencyController.Instance.CupCakeCount + "/25";
        int upgradeCount = CurrencyController.Instance.CurrentCupCakeUpgradeCount;
        // Compares against Length - 1 because the next tier is read at upgradeCount + 1; at the
        // last tier the upgrade button is hidden.
        if (upgradeCount < _cupCakeDetails.Length - 1)
        {
            BeforeUpgradeTxt.text = (_cupCakeDetails[upgradeCount].IncrementQuantityCount).ToString();
            AfterUpgradeTxt.text = (_cupCakeDetails[upgradeCount + 1].IncrementQuantityCount).ToString();
        }
        else
        {
            // At the last tier there is no next entry to read, so both fields show fixed text.
            BeforeUpgradeTxt.text = "6";
            AfterUpgradeTxt.text = "6";
            UpgradeCupCakeGO.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the same text as UpdateCardPopUp, then opens the panel and its parent.
    /// </summary>
    public void FindCardsPopUpEnable(GameObject CupCakesPanel)
    {
        int commentCardCount = CurrencyController.Instance.CommentCardCount;
        cardGotCountTxt.text = "You Have " + commentCardCount.ToString();
        cardsGotCountCardsTxt.text = " /"  + unlockCupCakeCardCount + " Cards";
        cardFindCountTxt.text = "Find";
        CupCakesPanelParent.SetActive(true);
        CupCakesPanel.SetActive(true);
        PopupAnimation.Instance.PopUpMoveIn(CupCakesPanel);

    }

    /// <summary>
    /// Waits 0.9 seconds before hiding the panel and its parent.
    /// </summary>
    IEnumerator IE_DisableGOOnPopUpClose(GameObject CupCakesPanel)
    {
        yield return new WaitForSeconds(0.9f);
        CupCakesPanelParent.SetActive(false);
        CupCakesPanel.SetActive(false);
    }

    /// <summary>
    /// Upgrades one tier when the player has enough spoons. Example with three tiers, upgradeCount
    /// 0, 50 spoons and SpoonCount 40 at tier 0: the spoon label is set to tier 1's cost, 40 spoons
    /// are subtracted, upgradeCount becomes 1 and the delivery count goes up by one. Both counts
    /// are then saved and the popup is redrawn.
    /// </summary>
    public void UpgradeCupCakeLayOut()
    {
        int upgradeCount = CurrencyController.Instance.CurrentCupCakeUpgradeCount;
        int deliveryCount = CurrencyController.Instance.CupCakeDeliveryCount;
        Debug.Log("HERE::::" + upgradeCount + " ->" + _cupCakeDetails.Length);

        // upgradeCount indexes the array before any bounds check, so the saved upgrade count must
        // stay below _cupCakeDetails.Length.
        if (CurrencyController.Instance.Spoons >= _cupCakeDetails[upgradeCount].SpoonCount)
        {
            if (upgradeCount < _cupCakeDetails.Length)
            {
                // Each pass writes the same label. It is skipped at the last tier, so the label
                // keeps its earlier value there.
                for (int i = 0; i <= upgradeCount; i++)
                {
                    if (upgradeCount + 1 < _cupCakeDetails.Length)
                    {
                        SpoonsReqTxt.text = (_cupCakeDetails[upgradeCount + 1].SpoonCount).ToString();
                    }
                }
                // The cost of the current tier is paid even at the last tier, where upgradeCount
                // does not advance.
                CurrencyController.Instance.SubtractSpoons(_cupCakeDetails[upgradeCount].SpoonCount, true);
                
                // Delivery count only grows together with the tier, so at the last tier both are
                // saved unchanged.
                if (upgradeCount < _cupCakeDetails.Length - 1)
                {
                    upgradeCount += 1;
                    deliveryCount += 1;
                    Debug.Log("Cup Cake Delivery Count :::: " + deliveryCount);
                }
                Debug.Log("UPGRADE COUNT :::" + upgradeCount);
                // The upgrade count is saved before the delivery count; the calls differ only in
                // their second argument.
                CurrencyController.Instance.AddCupCakesUpgradeCount(upgradeCount, false);
                CurrencyController.Instance.AddCupCakesDeliveryCount(deliveryCount, true);
                SelectionManager.Instance.UpdateSpoonsText();
                UpdatePopUpLayOut();
            }

        }
        else if (canCallShop && CurrencyController.Instance.Spoons < _cupCakeDetails[upgradeCount].SpoonCount)
        {
            // Opens the first child of the out-of-spoons panel, not the panel itself.
            PopupAnimation.Instance.PopUpMoveIn(OutOfSpoonsPanel.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Restores the bakery view for a saved tier. It does nothing at tier 0, where the scene's
    /// default layout stays, and nothing when the saved count is out of range.
    /// </summary>
    public void LoadCupCakeLayOut()
    {
        int upgradeCount = CurrencyController.Instance.CurrentCupCakeUpgradeCount;
        if (upgradeCount < _cupCakeDetails.Length && upgradeCount > 0)
        {
            Debug.Log("HERE ::: 123");
            for (int i = 0; i <= upgradeCount; i++)
            {
                Debug.Log("HERE ::: 456");
                if (upgradeCount + 1 < _cupCakeDetails.Length)
                {
                    Debug.Log("Cup Cakes Length ::: " + _cupCakeDetails.Length);
                    // Shows the increment label of the tier after the current one.
                    _cupCakeDetails[upgradeCount + 1].IncrementQuantityCountTxt.gameObject.SetActive(true);
                    // The current tier's spoons, which UpgradeCupCakeLayOut charges for the next tier.
                    SpoonsReqTxt.text = (_cupCakeDetails[upgradeCount].SpoonCount).ToString();
                }
            }
            // ProductionTime is shown as hours, so a value of 4 reads "Every 4 Hours".
            ProductionCountTxt.text = "Every "+_cupCakeDetails[upgradeCount].ProductionTime+" Hours";
            // Only the current ticker is turned on and the one just below it is turned off;
            // tickers further down are left as they are.
            _cupCakeDetails[upgradeCount].UpgradeTicker.SetActive(true);
            if (upgradeCount != 0)
            {
                _cupCakeDetails[upgradeCount - 1].UpgradeTicker.SetActive(false);
            }
            BoxImg.sprite = _cupCakeDetails[upgradeCount].CupCakeBoxSPR;
            // At the last tier there is nothing left to buy, so the delivery upgrade button is
            // hidden.
            if (upgradeCount == _cupCakeDetails.Length - 1)
            {
                IncreaseDeliveryAmountBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing below the card threshold, so the locked top bar and the locked view stay as set
    /// in the scene.
    /// </summary>
    public void CupCakesBuildingUpgrade()
    {
        Debug.Log("Comment Card Count ::: " + CurrencyController.Instance.CommentCardCount);
        // unlockCupCakeCardCount (18) cards unlock the bakery.
        if (CurrencyController.Instance.CommentCardCount >= unlockCupCakeCardCount)
        {
            CupCakesTopBarGO.SetActive(true);
            CupCakesTopBarGOLock.SetActive(false);
            if(CupCakesLocked!=null)
            CupCakesLocked.SetActive(false);
            if(CupCakesUnlockedParent!=null)
            CupCakesUnlockedParent.SetActive(true);


            CupCakeLeftCountTxt.text = CurrencyController.Instance.CupCakeCount + "/25";
            
            // The persisted flag makes the first production timer start only once across sessions;
            // later restarts come from CupCakesCollect.
            if (!MyUtils.GetBool(MyConstants.CUPCAKE_ONLYONCE))
            {
                MyUtils.SetBool(MyConstants.CUPCAKE_ONLYONCE, true);
                CupCakesTimerBG.GetComponent<TimerScript>().ChestClick(MyConstants.CUPCAKE_LAST_TIMER_OPEN, MyConstants.CUPCAKE_IS_TIMER_STARTED,4f);
            }

            // Lets UpgradeCupCakeLayOut open the out-of-spoons popup; this happens only after the
            // bakery has unlocked.
            canCallShop = true;
        }
    }
    /// <summary>
    /// False until CupCakesBuildingUpgrade finds enough cards.
    /// </summary>
    bool canCallShop;
    int unlockCupCakeCardCount = 18;
    /// <summary>
    /// Adds CupCakeDeliveryCount + 1 cupcakes, capped at 25. Example: 22 owned with a delivery
    /// count of 2 gives 25, and 24 owned gives 27, clamped to 25.
    /// </summary>
    public void CupCakesCollect()
    {
        if(CurrencyController.Instance.CupCakeCount < 25)
        {
            CurrencyController.Instance.CupCakeCount += (CurrencyController.Instance.CupCakeDeliveryCount + 1);
            // The cap is applied after adding, so a collection that would pass 25 still takes
            // place but stops at 25.
            CurrencyController.Instance.CupCakeCount = CurrencyController.Instance.CupCakeCount > 25 ? 25:CurrencyController.Instance.CupCakeCount;

            CupCakeLeftCountTxt.text = CurrencyController.Instance.CupCakeCount + "/25";
            CupCakesTimerBG.GetComponent<TimerScript>().bakeryBackGlow.gameObject.SetActive(false);
            // The pick flag is cleared and the currency is saved before the timer restarts.
            CurrencyController.Instance.IsCupCakePicked = false;
            CurrencyController.Instance.SaveCurrency();
            CupCakesTimerBG.GetComponent<Image>().enabled = true;
            // Restarts the production timer with the same keys and duration as the first unlock.
            CupCakesTimerBG.GetComponent<TimerScript>().ChestClick(MyConstants.CUPCAKE_LAST_TIMER_OPEN, MyConstants.CUPCAKE_IS_TIMER_STARTED,4f);

            UpdatePopUpLayOut();
        }
        else
        {
            // At 25 or more nothing is added; the full popup opens through the panel's third
            // child.
            PopupAnimation.Instance.PopUpMoveIn(CupCakesFullGO.transform.GetChild(2).gameObject);
        }
    }
   
}
