/*
 * Unlocks a starter pack once the current level reaches LevelToBringPop. Start shows the pack
 * button unless the pack was bought, and the first time only it starts a 72-hour timer on the
 * button's StarterPackTimerScript. In any frame with the reward panel hidden, it may show the pack
 * popup (first child) once by consuming the saved CanBringPopStarter flag. The two public methods
 * open or close a given popup and set isUIOpened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarterPackManager : Singleton<StarterPackManager>
{
    public int LevelToBringPop;
    public GameObject starterPackBtn;
    public GameObject PanelDailyReward, PanelReward;
    // Start is called before the first frame update
    void Start()
    {
        BringStarterPop();

        
    }

    // Update is called once per frame
    void Update()
    {

        if(!PanelReward.activeInHierarchy) {
            // A new coroutine starts every frame the reward panel is hidden, and each one reloads
            // currency. After CanBringPopStarter is cleared, each ends at once without showing
            // anything.
            StartCoroutine(IE_BringStarterPackDelay());
        }
    }

    void BringStarterPop() 
    {
        CurrencyController.Instance.LoadCurrency();
        Debug.Log("CURRENT LEVEL ::::>>>>>> " + CurrencyController.Instance.CurrentLevel);

        if(CurrencyController.Instance.CurrentLevel >= LevelToBringPop) {

            if(!MyUtils.GetBool("IsStarterPurchased")) {
                starterPackBtn.SetActive(true);
            }

            if(!MyUtils.GetBool("CanStartPackTimer")) {
                MyUtils.SetBool("CanStartPackTimer", true);
                Debug.Log(">>>>>>>>>>>Starter Pack Timer Start ::::::::::");
                // ChestClick treats 72 as hours: 72 × 3600 × 1000 = 259,200,000 ms.
                starterPackBtn.GetComponentInChildren<StarterPackTimerScript>().ChestClick(MyConstants.STARTER_LAST_TIMER_OPEN, MyConstants.STARTER_IS_TIMER_STARTED, 72);
            }
        }
        
    }

    IEnumerator IE_BringStarterPackDelay() {
        CurrencyController.Instance.LoadCurrency();
        if (CurrencyController.Instance.CurrentLevel >= LevelToBringPop && MyUtils.GetBool("CanBringPopStarter"))
        {
            // Only a popup that is brought marks the UI open, so closing it clears the mark.
            AdditionalTutorialController.isUIOpened = true;
            MyUtils.SetBool("CanBringPopStarter", false);
            yield return new WaitForSeconds(.3f);
            PopupAnimation.Instance.PopUpMoveIn(transform.gameObject.transform.GetChild(0).gameObject);
        }
    }

    public void BringStarterPackPop(GameObject starterPackPop)
    {
        AdditionalTutorialController.isUIOpened = true;
        PopupAnimation.Instance.PopUpMoveIn(starterPackPop);
    }

    public void CloseStarterPackPop (GameObject starterpop)
    {
        AdditionalTutorialController.isUIOpened = false;
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", starterpop);
    }
}
