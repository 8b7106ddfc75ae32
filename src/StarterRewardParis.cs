/*
 * Gives starting values to CurrencyController only once. The first call to AssignValues copies the
 * inspector values into CurrencyController and saves them, and any later call does nothing.
 */
using UnityEngine;

public class StarterRewardParis : Singleton<StarterRewardParis>
{
    public int coins;
    public int currentLevel;
    public int maxUpgradeCountKitchen1;
    public int maxUpgradeCountKitchen2;
    public int maxUpgradeCountKitchen3;
    public int commentCardCount;
    
    public int extraShiftKitchen1Index;
    public int extraShiftKitchen2Index;
    public int extraShiftKitchen3Index;

    public bool isExtraShiftKitchen1Played;
    public bool isExtraShiftKitchen2Played;
    public bool isExtraShiftKitchen3Played;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AssignValues()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so only the first call gets past
        // this check. The key is set to 1 before the copy, so it counts as done even if saving
        // fails later.
        if(PlayerPrefs.GetInt("StarterVirtualCurrencyParis") == 0)
        {
            PlayerPrefs.SetInt("StarterVirtualCurrencyParis", 1);
            CurrencyController.Instance.Coins = coins;
            CurrencyController.Instance.CurrentLevel = currentLevel;
            // Kitchen1, Kitchen2 and Kitchen3 map to the Donut, Burger and Breakfast fields in
            // that order, here and in the extra-shift fields below.
            CurrencyController.Instance.MaxUpgradeCountDonut = maxUpgradeCountKitchen1;
            CurrencyController.Instance.MaxUpgradeCountBurger = maxUpgradeCountKitchen2;
            CurrencyController.Instance.MaxUpgradeCountBreakfast = maxUpgradeCountKitchen3;
            CurrencyController.Instance.CommentCardCount = commentCardCount;
            CurrencyController.Instance.ExtraShiftDonutIndex = extraShiftKitchen1Index;
            CurrencyController.Instance.ExtraShiftBurgerIndex = extraShiftKitchen2Index;
            CurrencyController.Instance.ExtraShiftBreakfastIndex = extraShiftKitchen3Index;
            CurrencyController.Instance.IsExtraShiftDonutPlayed = isExtraShiftKitchen1Played;
            CurrencyController.Instance.IsExtraShiftBurgerPlayed = isExtraShiftKitchen2Played;
            CurrencyController.Instance.IsExtraShiftBreakfastPlayed = isExtraShiftKitchen3Played;
            // Saves all the copied values together.
            CurrencyController.Instance.SaveCurrency();
        }
    }
}
