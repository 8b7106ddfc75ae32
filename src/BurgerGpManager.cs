/*
 * Sets up the burger play scene on load and builds its counter from saved store upgrade levels.
 * Awake calls Init, which resets the shared static counters and flags, shows groups of extra
 * objects when their unlock checks pass, and ends with UpdateTableLayOut. That method activates
 * trays, cola machines, glasses, onion ring machines and stoves by level and sets bin sprites. It
 * also writes make, cooking and burn times from the upgrade tables, or zero under the insta-cook
 * boost. The active cola machine's controller is handed to every cola glass, but only when the
 * cola level is above zero.
 */
using System;
using UnityEngine;

/// <summary>
/// The lookup and wiring methods reach the arrays through
/// Singleton&lt;BurgerGpManager&gt;.Instance, so they assume that Instance is this manager.
/// </summary>
public class BurgerGpManager : Singleton<BurgerGpManager>
{
    [HeaderAttribute("Update Item Type : Quantity")]
    public GameObject UpdateBurgerTrayQuantity;

    [HeaderAttribute("Update Item Type : Quantity")]
    public GameObject UpdateHotDogTrayQuantity;

    /// <summary>
    /// Entries 0 to level - 1 are activated, so each array must be at least as long as the highest
    /// tray level.
    /// </summary>
    public GameObject[] UpdateTrayQuantityBurger;
    public GameObject[] UpdateTrayQuantityHotDog;

    [HeaderAttribute("Update Item Type : Quantity and Timer")]
    public GameObject UpdateColaMachineTimerQuantity;

    [HeaderAttribute("Update Item Type : Quantity and Timer")]
    public GameObject UpdateOnionMachineTimerQuantity;

    /// <summary>
    /// Onion ring entries 0 through the machine level are activated, so level 0 already shows entry
    /// 0.
    /// </summary>
    public GameObject[] UpdateColaGlassQuantity;
    public GameObject[] UpdateOnionRingsQuantity;

    [HeaderAttribute("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateBurgerTimerQuantityBurner;

    [HeaderAttribute("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateHotDogTimerQuantityBurner;

    /// <summary>
    /// Level 1 shows entry 0 and level 2 shows entries 0 and 1; other levels show none of them.
    /// </summary>
    public GameObject[] UpdateBurgerStovesQuantity;
    public GameObject[] UpdateHotDogStovesQuantity;

    /// <summary>
    /// These objects carry the CookingController whose TotalCookingTime and BurnTime come from the
    /// stove upgrades.
    /// </summary>
    public GameObject UpdatePattyTimer;
    public GameObject UpdateSausageTimer;

    public GameObject[] UnlockItemsAccToLevels;

    /// <summary>
    /// Static and zeroed in Init, so every scene load starts its count from zero.
    /// </summary>
    public static int customerCount;
    private string remainingTime;
    private int seconds;
    private int minutes;
    private int delay;

    public static int totalMoneyMade;
    public static bool gameIsPaused;

    // For Level Eligible
    public static bool isOutOfCustomerBoostEnable;
    public static bool isOutOfTimerBoostEnable;

    /// <summary>
    /// All cola machines 0 to level are activated, but only the onion ring machine at the current
    /// level is. The IceCreamController for onion rings sits on each machine's parent.
    /// </summary>
    public GameObject[] ColaMachineGO;
    public GameObject[] OnionRingsMachineGO;
    /// <summary>
    /// Unlike the breakfast bins, these have no null check, so every entry needs a _StoreItems
    /// reference.
    /// </summary>
    public BinController[] TableBinGO;

    SoundController _soundController;

    /// <summary>
    /// Cooking times used when a stove is at level 0 and insta-cook is off.
    /// </summary>
    float initialPattyCookingTime = 7f;
    float initialSausageCookingTime = 7f;

    /// <summary>
    /// Init runs in Awake, before any Start in the scene, so the layout is built before other
    /// objects start.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        Time.timeScale = 1f;
        Application.targetFrameRate = 50;

        totalMoneyMade = 0;
        gameIsPaused = false;

        seconds = 0;
        minutes = 0;
        delay = 5;

        customerCount = 0;
        isOutOfCustomerBoostEnable = false;
        isOutOfTimerBoostEnable = false;

        // A single passing check can show several objects: the first shows entries 0 to 3 and the
        // last shows 6 to 8, so the array needs at least nine entries.
        if (CurrencyController.Instance.CheckToItemsUnlock(12))
        {
            UnlockItemsAccToLevels[0].SetActive(true);

            UnlockItemsAccToLevels[1].SetActive(true);
            UnlockItemsAccToLevels[2].SetActive(true);
            UnlockItemsAccToLevels[3].SetActive(true);
        }

        if (CurrencyController.Instance.CheckToItemsUnlock(17))
        {
            UnlockItemsAccToLevels[4].SetActive(true);
        }

        if (CurrencyController.Instance.CheckToItemsUnlock(19))
        {
            UnlockItemsAccToLevels[5].SetActive(true);
        }


        if (CurrencyController.Instance.CheckToItemsUnlock(23))
        {
            UnlockItemsAccToLevels[6].SetActive(true);
            UnlockItemsAccToLevels[7].SetActive(true);
            UnlockItemsAccToLevels[8].SetActive(true);
        }

        CurrencyController.Instance.SubtractBoost(1);

        // On a bonus level, the difficulty string is forced before the layout is built.
        if (BonusLevelController.Instance.isBonusLevel)
        {
            MyConstants.DIFFICULTY = "Hard";
        }

        UpdateTableLayOut();
    }

    private void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
        _soundController.DisableBgMusic();

        // Background music is disabled first; the burger track plays only when the KEY_SOUND flag
        // reads false.
        if (!MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            _soundController.PlayBurgerBG();
        }
    }

    //##########################################################
    /// <summary>
    ///  Update the table items ui according to store item ui
    /// </summary>
    public void UpdateTableLayOut()
    {
        // Levels come from the StoreItems ID on each anchor object. Level 0 means not upgraded,
        // and upgrade tables are read at level - 1.
        int burgerTrayLevel = StoreController.Instance.StoreItemArray[UpdateBurgerTrayQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int hotDogTrayLevel = StoreController.Instance.StoreItemArray[UpdateHotDogTrayQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;

        
        // Update_Tray
        if (burgerTrayLevel > 0)
        {
            // Example: burgerTrayLevel 2 activates trays 0 and 1.
            for (int i = 0; i < burgerTrayLevel; i++)
            {
                UpdateTrayQuantityBurger[i].SetActive(true);
            }
        }

        if (hotDogTrayLevel > 0)
        {
            for (int i = 0; i < hotDogTrayLevel; i++)
            {
                UpdateTrayQuantityHotDog[i].SetActive(true);
            }
        }
        //---------------------------------------------------------------------------------------

        int colaMachineLevel = StoreController.Instance.StoreItemArray[UpdateColaMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int onionMachineLevel = StoreController.Instance.StoreItemArray[UpdateOnionMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;

        // Cola Machine
        Debug.Log("ICE CREAM MACHINE CURRENT LEVEL ::: "+colaMachineLevel);
        // The bound is inclusive: level 1 activates ColaMachineGO[0] and [1], so the array must be
        // longer than the highest level.
        for (int i = 0; i <=colaMachineLevel; i++)
        {
            Debug.Log("ColaMachineGO ::: "+ColaMachineGO[i].activeInHierarchy + "===> i::: "+i);
            ColaMachineGO[i].gameObject.SetActive(true);
        }

        

        // Insta-cook zeroes the make time on every cola machine, active or not.
        for (int i = 0; i < ColaMachineGO.Length; i++)
        {
            if (BoostController.isInstaCookActive)
            {
                ColaMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = 0f;
            }
        }

        // Above level 0 with insta-cook off, every cola machine gets subItem[0] of upgrade[level -
        // 1]; at level 0 the time is left as it was.
        if (colaMachineLevel > 0)
        {
            for (int i = 0; i < ColaMachineGO.Length; i++)
            {
                if (!BoostController.isInstaCookActive)
                {
                    ColaMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateColaMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[(colaMachineLevel - 1)].subItem[0].amount;
                    Debug.Log("TIME TO MAKE ::: "+ ColaMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake);
                }  
            }
            

            // Level 1 activates glass 1 at speed 0.9 together with glass 0; level 2 activates
            // glasses 1 and 2 and runs all three at 1.7.
            if (colaMachineLevel == 1)
            {
                UpdateColaGlassQuantity[colaMachineLevel].gameObject.SetActive(true);

                UpdateColaGlassQuantity[colaMachineLevel - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
                UpdateColaGlassQuantity[colaMachineLevel].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
            }

            if (colaMachineLevel == 2)
            {
                UpdateColaGlassQuantity[colaMachineLevel - 1].gameObject.SetActive(true);
                UpdateColaGlassQuantity[colaMachineLevel].gameObject.SetActive(true);

                UpdateColaGlassQuantity[colaMachineLevel - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateColaGlassQuantity[colaMachineLevel].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateColaGlassQuantity[colaMachineLevel - 2].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
            }
            // The wiring runs only above level 0 and after activation, since the lookup relies on
            // activeSelf; at level 0 the glasses keep whatever controller they already hold.
            GetIceCreamControllerInstance();
            SetIceCreamController();
        }

        // Onion Rings Machine
        for (int i = 0; i < OnionRingsMachineGO.Length; i++)
        {
            // Here GetComponentInParent finds the IceCreamController on the machine itself or on
            // any parent.
            if (BoostController.isInstaCookActive)
            {
                OnionRingsMachineGO[i].GetComponentInParent<IceCreamController>().timeToMake = 0f;
            }
        }

        

        // Only the onion ring machine at the current level is activated; other entries keep their
        // existing state.
        OnionRingsMachineGO[onionMachineLevel].SetActive(true);

        if (!BoostController.isInstaCookActive)
        {
            if (onionMachineLevel> 0)
            {
                // This write reads the controller from the machine's direct parent only, so the
                // upgrade time applies only if the IceCreamController is on that parent.
                OnionRingsMachineGO[onionMachineLevel].transform.parent.GetComponent<IceCreamController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateOnionMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[(onionMachineLevel - 1)].subItem[0].amount;
            }
        }


        for (int i = 0; i < OnionRingsMachineGO.Length; i++)
        {
             
            // Level 1 activates onion ring objects 0 and 1, never more than the machine count.
            if (i <= onionMachineLevel)
            {
                UpdateOnionRingsQuantity[i].gameObject.SetActive(true);
            }
        }






        int burgerStoveLevel = StoreController.Instance.StoreItemArray[UpdateBurgerTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int sausageStoveLevel = StoreController.Instance.StoreItemArray[UpdateHotDogTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;


        // Both stove cooking times are zeroed under insta-cook, and the branches below leave that
        // zero in place.
        if (BoostController.isInstaCookActive)
        {
            UpdatePattyTimer.GetComponent<CookingController>().TotalCookingTime = 0f;
            UpdateSausageTimer.GetComponent<CookingController>().TotalCookingTime = 0f;
        }

        
        // Update_Stove
        if (burgerStoveLevel > 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                UpdatePattyTimer.GetComponent<CookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateBurgerTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[burgerStoveLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            // BurnTime is subItem[2] of upgrade[level - 1] and is written even under insta-cook.
            UpdatePattyTimer.GetComponent<CookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateBurgerTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[burgerStoveLevel - 1].subItem[2].amount;
            // Level 1 shows stove 0 and level 2 shows stoves 0 and 1.
            if (burgerStoveLevel == 1)
            {
                UpdateBurgerStovesQuantity[burgerStoveLevel - 1].SetActive(true);
            }
            else if (burgerStoveLevel == 2)
            {
                UpdateBurgerStovesQuantity[burgerStoveLevel - 1].SetActive(true);
                UpdateBurgerStovesQuantity[burgerStoveLevel - 2].SetActive(true);
            }
        }
        else if(burgerStoveLevel==0)
        {
            // At level 0 without insta-cook, the fixed initial patty time is used.
            if (!BoostController.isInstaCookActive)
            {
                UpdatePattyTimer.GetComponent<CookingController>().TotalCookingTime = initialPattyCookingTime;
            }
        }

        // The sausage stove follows the same rules; at level 1 it reads upgrade[0].
        if (sausageStoveLevel > 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                UpdateSausageTimer.GetComponent<CookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateHotDogTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[sausageStoveLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            UpdateSausageTimer.GetComponent<CookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateHotDogTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[sausageStoveLevel - 1].subItem[2].amount;
            if (sausageStoveLevel == 1)
            {
                UpdateHotDogStovesQuantity[sausageStoveLevel - 1].SetActive(true);
            }
            else if (sausageStoveLevel == 2)
            {
                UpdateHotDogStovesQuantity[sausageStoveLevel - 1].SetActive(true);
                UpdateHotDogStovesQuantity[sausageStoveLevel - 2].SetActive(true);
            }
        }
        else if(sausageStoveLevel==0)
        {
            if (!BoostController.isInstaCookActive)
            {
                UpdateSausageTimer.GetComponent<CookingController>().TotalCookingTime = initialSausageCookingTime;
            }
        }



        // The sprite index is the bin's level itself, so level 1 uses GPTableItemUpgrade[1] and
        // level 0 keeps the current sprite.
        for (int i = 0; i < TableBinGO.Length; i++)
        {
            int Bin = StoreController.Instance.StoreItemArray[TableBinGO[i]._StoreItems.ID].CurrentUpgradeLevel;
            if(Bin>0)
            {
                TableBinGO[i].GetComponent<SpriteRenderer>().sprite = TableBinGO[i]._StoreItems.GPTableItemUpgrade[Bin];
            }
        }
    }
    /// <summary>
    /// Find the cola machine that is active and then return its DrinkPrepareController.
    /// </summary>
    public DrinkPrepareController GetIceCreamControllerInstance()
    {
        // Returns the first cola machine in array order whose activeSelf is true, or null when
        // none is.
        for (int i = 0; i < Singleton<BurgerGpManager>.Instance.ColaMachineGO.Length; i++)
        {
            if (Singleton<BurgerGpManager>.Instance.ColaMachineGO[i].activeSelf)
            {
                return Singleton<BurgerGpManager>.Instance.ColaMachineGO[i].GetComponent<DrinkPrepareController>();
            }
        }
        return null;
    }

    /// <summary>
    /// Set the active cola machine controller in all cola orders.
    /// </summary>
    public void SetIceCreamController()
    {
        // Each glass and the cola machine at the same index get the active controller, so
        // ColaMachineGO must be at least as long as UpdateColaGlassQuantity.
        for (int i = 0; i < Singleton<BurgerGpManager>.Instance.UpdateColaGlassQuantity.Length; i++)
        {
            //change that DrinkPrepareController here.
            if (GetIceCreamControllerInstance() != null)
            {
                Singleton<BurgerGpManager>.Instance.UpdateColaGlassQuantity[i].GetComponent<DrinkOrderController>()._DrinkPrepareController = GetIceCreamControllerInstance();
                Singleton<BurgerGpManager>.Instance.ColaMachineGO[i].GetComponent<DrinkPrepareController>()._CommonTimerController._DrinkPrepareController = GetIceCreamControllerInstance();
            }
        }
    }
    //##########################################################
}
