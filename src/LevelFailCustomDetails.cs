/*
 * Fills in the out-of-customers or out-of-time popup. CheckBoostStatus hides every option and
 * shows the use-boost button with its count if the matching boost count is above 0. Otherwise
 * CheckSpoonsStatus shows either the use-spoons or the buy option against a fixed price of 100
 * spoons. PurchaseSuccess adds 100 spoons, saves, and refreshes the panel that matches
 * IS_CUSTOMER_OR_TIMER.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailCustomDetails : MonoBehaviour {

    public GameObject useBoostGo;
    public GameObject useSpoonGo;
    public GameObject buyGO;
    public GameObject SpoonsInfoPanel;
    public GameObject BoostInfoPanel;

    public Text buySpoonsText;
    public Text youHaveText;
    public Text requiredText;
    public Text youHaveBoostText;
    
    // Use this for initialization
    void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    public void CheckBoostStatus(string type)
    {
        // Everything is hidden first so that only one option shows; BoostInfoPanel is not touched
        // here.
        useBoostGo.SetActive(false);
        useSpoonGo.SetActive(false);
        buyGO.SetActive(false);
        SpoonsInfoPanel.SetActive(false);

        // Any type other than these two leaves all options hidden.
        if (type == MyConstants.CUSTOMER_TYPE)
        {
            if (CurrencyController.Instance.ExtraCustomerCount > 0)
            {
                useBoostGo.SetActive(true);
                youHaveBoostText.text = CurrencyController.Instance.ExtraCustomerCount.ToString();
            }
			else 
			{
                CheckSpoonsStatus();
			}
		}
        else if (type == MyConstants.TIMER_TYPE)
		{
			if (CurrencyController.Instance.ExtraTimerCount > 0)
			{
				useBoostGo.SetActive(true);
				youHaveBoostText.text = CurrencyController.Instance.ExtraTimerCount.ToString();
			}
			else 
			{
                CheckSpoonsStatus();
			}
		}
    }

    public void CheckSpoonsStatus()
    {
        // With 150 spoons, the use option shows "150" against "100"; with 80, the buy option shows
        // "80" against "100".
        if (CurrencyController.Instance.Spoons >= 100)
        {
            int price = 100;
            requiredText.text = price.ToString();
            youHaveText.text = CurrencyController.Instance.Spoons.ToString();
            useSpoonGo.SetActive(true);
            SpoonsInfoPanel.SetActive(true);
        }
        else
        {
            int demandedSpoons = 100;
            requiredText.text = demandedSpoons.ToString();
            youHaveText.text = CurrencyController.Instance.Spoons.ToString();
            buyGO.SetActive(true);
            SpoonsInfoPanel.SetActive(true);
        }
        
    }

    public void UpdatePopupAfterPurchasing(string type)
    {
        CheckBoostStatus(type);
    }

    void PurchaseSuccess()
    {
        Debug.Log("Purchasing..." + MyConstants.IS_CUSTOMER_OR_TIMER);
        // The refresh below goes through CommonManager's panel, not through this instance.
        CurrencyController.Instance.Spoons += 100;
        CurrencyController.Instance.SaveCurrency();

        if (MyConstants.IS_CUSTOMER_OR_TIMER == MyConstants.CUSTOMER_TYPE)
        {
            CommonManager.Instance.OutOfCustomersPanel.GetComponent<LevelFailCustomDetails>().UpdatePopupAfterPurchasing(MyConstants.IS_CUSTOMER_OR_TIMER);
        }
        else
        {
            CommonManager.Instance.OutOfTimePanel.GetComponent<LevelFailCustomDetails>().UpdatePopupAfterPurchasing(MyConstants.IS_CUSTOMER_OR_TIMER);
        }
    }
}
