/*
 * Connects store purchases to the game currency. purchaseIAppItem starts a purchase for one of six
 * product IDs and passes itself as the listener; the store then calls PurchaseSuccessful or
 * PurchaseFailed. A successful purchase adds that package's spoons, saves the currency and shows
 * the success popup. The popup comes from SelectionManager in menus or from CommonManager during
 * gameplay, as isGameplay selects.
 */
using TorlaRa;
using UnityEngine;

public class Purchases : MonoBehaviour, IinAppPurchaseEvents
{
    private bool purchaseSuccess;
    public bool isGameplay;
    /// <summary>
    /// Spoons credited by the latest successful purchase; reset to 0 at the start of each success
    /// callback.
    /// </summary>
    public int PurchasedGemsCount;
    /// <summary>
    /// Spoon balance read just before crediting, passed to the popup together with the credited
    /// amount.
    /// </summary>
    public int previousGems;

    private string package1 = "com.bravavo.kitchen.station.chef.cooking.restaurant.tycoon.game.50spoons";
    private string package2 = "com.bravavo.kitchen.station.chef.cooking.restaurant.tycoon.game.300spoons";
    private string package3 = "com.bravavo.kitchen.station.chef.cooking.restaurant.tycoon.game.650spoons";
    private string package4 = "com.bravavo.kitchen.station.chef.cooking.restaurant.tycoon.game.1700coins";
    private string package5 = "com.bravavo.kitchen.station.chef.cooking.restaurant.tycoon.game.3500coins";
    private string package6 = "com.bravavo.kitchen.station.chef.cooking.restaurant.tycoon.game.7200coins";

    void Start()
    {

    }

    void Update()
    {
        // Pressing keypad 1 shows the success popup with the fixed values 10 and 50 without any
        // purchase.
        if (Input.GetKeyUp(KeyCode.Keypad1))
        {
            SelectionManager.Instance.BringInAppSuccessfullPopUp(10, 50);
        }
    }

    /// <summary>
    /// IDs 1 to 6 map to the six package SKUs; any other ID starts nothing.
    /// </summary>
    public void purchaseIAppItem(int packageId)
    {
        if (packageId == 1)
        {
            AndroidInAppPurchases.PurchaseItem(package1, this);
            SelectionManager.Instance.inAppTxt.text = "Purchased Clicked";
        }
        else if (packageId == 2)
        {
            AndroidInAppPurchases.PurchaseItem(package2, this);
        }
        else if (packageId == 3)
        {
            AndroidInAppPurchases.PurchaseItem(package3, this);
        }
        else if (packageId == 4)
        {
            AndroidInAppPurchases.PurchaseItem(package4, this);
        }
        else if (packageId == 5)
        {
            AndroidInAppPurchases.PurchaseItem(package5, this);
        }
        else if (packageId == 6)
        {
            AndroidInAppPurchases.PurchaseItem(package6, this);
        }
    }

    /// <summary>
    /// An SKU matching no package credits nothing, yet the currency is still saved and the popup
    /// shows 0. Example: buying package3 while holding 100 spoons sets previousGems to 100,
    /// PurchasedGemsCount to 650 and Spoons to 750.
    /// </summary>
    public void PurchaseSuccessful(string sku)
    {
        purchaseSuccess = true;
        PurchasedGemsCount = 0;
        previousGems = CurrencyController.Instance.Spoons;
        if (sku == package1)
        {
            CurrencyController.Instance.Spoons += 50;
            PurchasedGemsCount += 50;
        }
        else if (sku == package2)
        {
            PurchasedGemsCount += 300;
            CurrencyController.Instance.Spoons += 300;
        }
        else if (sku == package3)
        {
            PurchasedGemsCount += 650;
            CurrencyController.Instance.Spoons += 650;
        }
        else if (sku == package4)
        {
            PurchasedGemsCount += 1700;
            CurrencyController.Instance.Spoons += 1700;
        }
        else if (sku == package5)
        {
            PurchasedGemsCount += 3500;
            CurrencyController.Instance.Spoons += 3500;
        }
        else if (sku == package6)
        {
            PurchasedGemsCount += 7200;
            CurrencyController.Instance.Spoons += 7200;
        }
        CurrencyController.Instance.SaveCurrency();
        if (!isGameplay)
        {
            SelectionManager.Instance.BringInAppSuccessfullPopUp(previousGems, PurchasedGemsCount);
        }
        else
        {
            Debug.Log("InGPPopUp");
            CommonManager.Instance.BringInAppSuccessfullPopUp(previousGems, PurchasedGemsCount);

            // During gameplay, the fail panel matching the current level type (customers or timer)
            // is told about the purchase through UpdatePopupAfterPurchasing.
            if (MyConstants.IS_CUSTOMER_OR_TIMER == MyConstants.CUSTOMER_TYPE)
            {
                CommonManager.Instance.OutOfCustomersPanel.GetComponent<LevelFailCustomDetails>().UpdatePopupAfterPurchasing(MyConstants.IS_CUSTOMER_OR_TIMER);
            }
            else if (MyConstants.IS_CUSTOMER_OR_TIMER == MyConstants.TIMER_TYPE)
            {
                CommonManager.Instance.OutOfTimePanel.GetComponent<LevelFailCustomDetails>().UpdatePopupAfterPurchasing(MyConstants.IS_CUSTOMER_OR_TIMER);
            }
        }
        Debug.Log("Purchase Success with SKU::" + sku);
    }


    /// <summary>
    /// Only logs; nothing is credited or reset.
    /// </summary>
    public void PurchaseFailed(string sku)
    {
        Debug.Log("Purchase Cancelled with SKU::" + sku);
    }

    public void showRewardedVideo()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

}
