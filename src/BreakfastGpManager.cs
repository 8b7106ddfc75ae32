/*
 * Sets up the breakfast play scene on load and lays out its counter from saved store upgrade
 * levels. Awake calls Init, which resets the static per-session counters and flags, shows extra
 * objects whose unlock checks pass, and then calls UpdateTableLayOut. That method reads each
 * item's CurrentUpgradeLevel from StoreController.Instance.StoreItemArray. It activates plates,
 * machines, glasses, stoves and bins for that level and writes make, cooking and burn times from
 * the upgrade tables, or zero while the insta-cook boost is on. It ends by finding the active
 * juice, toast and ice cream machines and handing their controllers to the matching orders and
 * bins, which only works once those machines are active.
 */
using System;
using UnityEngine;

/// <summary>
/// The lookup and wiring methods below reach the arrays through
/// Singleton&lt;BreakfastGpManager&gt;.Instance rather than this object, so they assume that
/// Instance is this one manager in the scene.
/// </summary>
public class BreakfastGpManager : Singleton<BreakfastGpManager>
{
    [HeaderAttribute("Update Item Type : Quantity")]
    public GameObject UpdatePanCakePlatesQuantity;

    [HeaderAttribute("Update Item Type : Quantity")]
    public GameObject UpdateBreakfastPlateQuantity;

    /// <summary>
    /// Entries 0 to level - 1 are activated, so each array needs at least as many entries as the
    /// highest plate level.
    /// </summary>
    public GameObject[] UpdatePlateQuantityPanCake;
    public GameObject[] UpdatePlateQuantityBreakfast;

    [HeaderAttribute("Update Item Type : Quantity and Timer")]
    public GameObject UpdateJuiceMachineTimerQuantity;

    [HeaderAttribute("Update Item Type : Quantity and Timer")]
    public GameObject UpdateIceCreamMachineTimerQuantity;

    [HeaderAttribute("Update Item Type : Quantity and Timer")]
    public GameObject UpdateToastMachineTimerQuantity;

    /// <summary>
    /// For ice cream and toast, entries 0 to the machine level are activated, so even level 0 shows
    /// entry 0; juice glasses follow their own per-level rules in UpdateTableLayOut.
    /// </summary>
    public GameObject[] UpdateJuiceGlassQuantity;
    public GameObject[] UpdateIceCreamQuantity;
    public GameObject[] UpdateToastQuantity;

    [HeaderAttribute("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdatePanCakeTimerQuantityBurner;

    [HeaderAttribute("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateEggTimerQuantityBurner;

    /// <summary>
    /// Level 1 shows entry 0 and level 2 shows entries 0 and 1; other levels activate none of them.
    /// </summary>
    public GameObject[] UpdatePanCakeStovesQuantity;
    public GameObject[] UpdateEggStovesQuantity;

    /// <summary>
    /// These objects carry the BreakfastCookingController whose TotalCookingTime and BurnTime are
    /// written from the pancake and egg stove upgrades.
    /// </summary>
    public GameObject UpdatePanCakeTimer;
    public GameObject UpdateEggTimer;

    public GameObject[] UnlockItemsAccToLevels;

    /// <summary>
    /// Static, so the value outlives this scene object and is shared through the class; Init zeroes
    /// it on every load.
    /// </summary>
    public static int customerCount;
    private string remainingTime;
    private int seconds;
    private int minutes;
    private int delay;

    /// <summary>
    /// Also static and reset in Init, so a newly loaded scene starts with no money counted and not
    /// paused.
    /// </summary>
    public static int totalMoneyMade;
    public static bool gameIsPaused;

    // For Level Eligible
    public static bool isOutOfCustomerBoostEnable;
    public static bool isOutOfTimerBoostEnable;

    /// <summary>
    /// Machine variants indexed by upgrade level: juice machines 0 to level are all activated,
    /// while for ice cream and toast only the entry at the current level is activated.
    /// </summary>
    public GameObject[] JuiceMachineGO;
    public GameObject[] IceCreamMachineGO;
    public GameObject[] ToastMachineGO;
    /// <summary>
    /// Each bin's sprite is swapped to match its own store item's level; entries whose _StoreItems
    /// is null are skipped.
    /// </summary>
    public BreakfastBinController[] BreakfastBinGO;

    SoundController _soundController;
    /// <summary>
    /// Fallback cooking times applied when a stove is at level 0 and insta-cook is off.
    /// </summary>
    float initialPanCakeCookingTime = 7f;
    float initialEggCookingTime = 7f;

    /// <summary>
    /// Unity runs Awake before any Start in the loaded scene, so the reset statics and the layout
    /// are in place before other objects start.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        // Sets timeScale back to 1 so the scene runs at normal speed even if it was entered with
        // time stopped; the frame rate target is 50.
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

        // Each passing CheckToItemsUnlock argument shows one fixed entry of
        // UnlockItemsAccToLevels; the checks are independent, so any combination can appear, and
        // the array needs at least four entries.
        if (CurrencyController.Instance.CheckToItemsUnlock(34))
        {
            UnlockItemsAccToLevels[0].SetActive(true);
        }

        if (CurrencyController.Instance.CheckToItemsUnlock(41))
        {
            UnlockItemsAccToLevels[1].SetActive(true);
        }

        if (CurrencyController.Instance.CheckToItemsUnlock(48))
        {
            UnlockItemsAccToLevels[2].SetActive(true);
        }


        if (CurrencyController.Instance.CheckToItemsUnlock(61))
        {
            UnlockItemsAccToLevels[3].SetActive(true);

        }

        CurrencyController.Instance.SubtractBoost(1);

        // The bonus-level override of the shared difficulty string happens before the layout is
        // built.
        if (BonusLevelController.Instance.isBonusLevel)
        {
            MyConstants.DIFFICULTY = "Hard";
        }

        // UpdateTableLayOut only ever calls SetActive(true), so running it again after a level
        // change can show more objects but never hides any.
        UpdateTableLayOut();
    }

    private void Start()
    {
        // A SoundController must exist in the scene; if FindObjectOfType returns null, the next
        // call throws a NullReferenceException.
        _soundController = FindObjectOfType<SoundController>();
        _soundController.DisableBgMusic();

        // The general background music is disabled either way; the breakfast track starts only
        // when the KEY_SOUND flag reads false.
        if (!MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            _soundController.PlayBreakfastBG();
        }
    }

    //##########################################################
    /// <summary>
    ///  Update the table items ui according to store item ui
    /// </summary>
    public void UpdateTableLayOut()
    {
        // Each level comes from the StoreItems ID on an anchor object. Level 0 means not upgraded,
        // and upgrade tables are read at index level - 1, so level 2 reads upgrade[1].
        int PlateLevel = StoreController.Instance.StoreItemArray[UpdatePanCakePlatesQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int BreakFastPlate = StoreController.Instance.StoreItemArray[UpdateBreakfastPlateQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;


        // Update_Plates_Pancake
        if (PlateLevel > 0)
        {
            // Example: PlateLevel 3 activates UpdatePlateQuantityPanCake[0], [1] and [2]; level 0
            // skips the loop.
            for (int i = 0; i < PlateLevel; i++)
            {
                UpdatePlateQuantityPanCake[i].SetActive(true);
            }
        }

        // Update_Breakfast Plate
        if (BreakFastPlate > 0)
        {
            for (int i = 0; i < BreakFastPlate; i++)
            {
                UpdatePlateQuantityBreakfast[i].SetActive(true);
            }
        }
        //---------------------------------------------------------------------------------------

        int JuiceMachineLevel = StoreController.Instance.StoreItemArray[UpdateJuiceMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int IceCreamMachineLevel = StoreController.Instance.StoreItemArray[UpdateIceCreamMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int ToastLevel = StoreController.Instance.StoreItemArray[UpdateToastMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;

        // Juice Machine
        Debug.Log("ICE CREAM MACHINE CURRENT LEVEL ::: " + JuiceMachineLevel);
        // The bound is inclusive, so level 0 activates JuiceMachineGO[0] and level 2 activates
        // entries 0, 1 and 2; the array needs more entries than the highest level.
        for (int i = 0; i <= JuiceMachineLevel; i++)
        {
            Debug.Log("ColaMachineGO ::: " + JuiceMachineGO[i].activeInHierarchy + "===> i::: " + i);
            JuiceMachineGO[i].gameObject.SetActive(true);
        }

        // With insta-cook on, every juice machine, active or not, gets a make time of zero.
        // GetComponentInParent checks the object itself before its parents.
        for (int i = 0; i < JuiceMachineGO.Length; i++)
        {
            if (BoostController.isInstaCookActive)
            {
                JuiceMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = 0f;
            }
        }

        // At level 0 the make time is left as it was unless insta-cook zeroed it. Above 0 with
        // insta-cook off, every machine gets subItem[0] of upgrade[level - 1].
        if (JuiceMachineLevel > 0)
        {
            for (int i = 0; i < JuiceMachineGO.Length; i++)
            {
                if (!BoostController.isInstaCookActive)
                {
                    JuiceMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateJuiceMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[(JuiceMachineLevel - 1)].subItem[0].amount;
                }
            }


            // Level 1 activates glass 1 and sets glasses 0 and 1 to animator speed 0.9; level 2
            // activates glasses 1 and 2 and sets all three to 1.7. Glass 0 is never activated
            // here, and levels above 2 change no glass.
            if (JuiceMachineLevel == 1)
            {
                UpdateJuiceGlassQuantity[JuiceMachineLevel].gameObject.SetActive(true);

                UpdateJuiceGlassQuantity[JuiceMachineLevel - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
                UpdateJuiceGlassQuantity[JuiceMachineLevel].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
            }

            if (JuiceMachineLevel == 2)
            {
                UpdateJuiceGlassQuantity[JuiceMachineLevel - 1].gameObject.SetActive(true);
                UpdateJuiceGlassQuantity[JuiceMachineLevel].gameObject.SetActive(true);

                UpdateJuiceGlassQuantity[JuiceMachineLevel - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateJuiceGlassQuantity[JuiceMachineLevel].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateJuiceGlassQuantity[JuiceMachineLevel - 2].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
            }
        }

        // Ice Cream Machine
        for (int i = 0; i < IceCreamMachineGO.Length; i++)
        {
            // Every ice cream machine is zeroed, so whichever one is activated next makes its item
            // instantly.
            if (BoostController.isInstaCookActive)
            {
                IceCreamMachineGO[i].GetComponent<BreakfastIceCreamController>().timeToMake = 0f;
            }
        }

        // Only the machine at the current level is activated; at level 2 that is
        // IceCreamMachineGO[2], and lower entries keep the active state they already had.
        IceCreamMachineGO[IceCreamMachineLevel].SetActive(true);

        if (!BoostController.isInstaCookActive)
        {
            // Only the activated machine gets the upgrade's subItem[0] time; at level 0 its
            // existing time stays.
            if (IceCreamMachineLevel > 0)
            {
                IceCreamMachineGO[IceCreamMachineLevel].GetComponent<BreakfastIceCreamController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateIceCreamMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[(IceCreamMachineLevel - 1)].subItem[0].amount;
            }
        }


        // Activates ice cream objects 0 through the level, capped by the machine count: level 1
        // activates entries 0 and 1.
        for (int i = 0; i < IceCreamMachineGO.Length; i++)
        {

            if (i <= IceCreamMachineLevel)
            {
                UpdateIceCreamQuantity[i].gameObject.SetActive(true);
            }
        }

        // The machine's first child gets a sprite from its own orderUpgradeSPR. The index is the
        // current level of the store item named by that child's ID_Holder, so the array must have
        // an entry for level 0 as well.
        IceCreamMachineGO[IceCreamMachineLevel].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = IceCreamMachineGO[IceCreamMachineLevel].transform.GetChild(0).GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[IceCreamMachineGO[IceCreamMachineLevel].transform.GetChild(0).GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];



        // Toast Machine
        for (int i = 0; i < ToastMachineGO.Length; i++)
        {
            if (BoostController.isInstaCookActive)
            {
                ToastMachineGO[i].GetComponent<BreakfastIceCreamController>().timeToMake = 0f;
            }
        }



        // As with ice cream, only the toast machine at ToastLevel is activated, after all toast
        // machines were zeroed if insta-cook is on.
        ToastMachineGO[ToastLevel].SetActive(true);

        if (!BoostController.isInstaCookActive)
        {
            if (ToastLevel > 0)
            {
                ToastMachineGO[ToastLevel].GetComponent<BreakfastIceCreamController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateToastMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[(ToastLevel - 1)].subItem[0].amount;
            }
        }



        // Level 2 activates toast objects 0, 1 and 2, but never more than there are toast
        // machines.
        for (int i = 0; i < ToastMachineGO.Length; i++)
        {

            if (i <= ToastLevel)
            {
                UpdateToastQuantity[i].gameObject.SetActive(true);
            }
        }

        // Both toast children take their sprite from their own orderUpgradeSPR, and both index it
        // with the level of the store item whose ID is on child 0.
        ToastMachineGO[ToastLevel].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = ToastMachineGO[ToastLevel].transform.GetChild(0).GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[ToastMachineGO[ToastLevel].transform.GetChild(0).GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
        ToastMachineGO[ToastLevel].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = ToastMachineGO[ToastLevel].transform.GetChild(1).GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[ToastMachineGO[ToastLevel].transform.GetChild(0).GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];




        // Stove levels set the times on the single pancake and egg timer objects rather than on
        // the stove objects themselves.
        int PanCakeStoveLevel = StoreController.Instance.StoreItemArray[UpdatePanCakeTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int EggStoveLevel = StoreController.Instance.StoreItemArray[UpdateEggTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;


        // Insta-cook zeroes both cooking times first. The branches below then skip their
        // cooking-time writes, so the zero stands, but they still set BurnTime.
        if (BoostController.isInstaCookActive)
        {
            UpdatePanCakeTimer.GetComponent<BreakfastCookingController>().TotalCookingTime = 0f;
            UpdateEggTimer.GetComponent<BreakfastCookingController>().TotalCookingTime = 0f;
        }


        // Update_Stove
        if (PanCakeStoveLevel > 0)
        {

            if (!BoostController.isInstaCookActive)
            {
                UpdatePanCakeTimer.GetComponent<BreakfastCookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdatePanCakeTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[PanCakeStoveLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            // BurnTime is subItem[2] of the same upgrade entry and is written whether or not
            // insta-cook is on; at level 0 it keeps its existing value.
            UpdatePanCakeTimer.GetComponent<BreakfastCookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdatePanCakeTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[PanCakeStoveLevel - 1].subItem[2].amount;
            // Level 1 shows stove 0 and level 2 shows stoves 0 and 1; higher levels add no stove.
            if (PanCakeStoveLevel == 1)
            {
                UpdatePanCakeStovesQuantity[PanCakeStoveLevel - 1].SetActive(true);
            }
            else if (PanCakeStoveLevel == 2)
            {
                UpdatePanCakeStovesQuantity[PanCakeStoveLevel - 1].SetActive(true);
                UpdatePanCakeStovesQuantity[PanCakeStoveLevel - 2].SetActive(true);
            }
        }
        else if (PanCakeStoveLevel == 0)
        {
            // At level 0 with insta-cook off, the fixed initial cooking time is used.
            if (!BoostController.isInstaCookActive)
            {
                UpdatePanCakeTimer.GetComponent<BreakfastCookingController>().TotalCookingTime = initialPanCakeCookingTime;
            }
        }

        // Same rules as the pancake stove: at level 2 the egg cooking time is
        // upgrade[1].subItem[0] and its burn time is upgrade[1].subItem[2].
        if (EggStoveLevel > 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                UpdateEggTimer.GetComponent<BreakfastCookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateEggTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[EggStoveLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            UpdateEggTimer.GetComponent<BreakfastCookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateEggTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[EggStoveLevel - 1].subItem[2].amount;
            if (EggStoveLevel == 1)
            {
                UpdateEggStovesQuantity[EggStoveLevel - 1].SetActive(true);
            }
            else if (EggStoveLevel == 2)
            {
                UpdateEggStovesQuantity[EggStoveLevel - 1].SetActive(true);
                UpdateEggStovesQuantity[EggStoveLevel - 2].SetActive(true);
            }
        }
        else if (EggStoveLevel == 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                UpdateEggTimer.GetComponent<BreakfastCookingController>().TotalCookingTime = initialEggCookingTime;
            }
        }




        // Bin sprites index GPTableItemUpgrade by the level itself, not level - 1, so level 2 uses
        // entry 2 and level 0 keeps the current sprite.
        for (int i = 0; i < BreakfastBinGO.Length; i++)
        {
            if (BreakfastBinGO[i]._StoreItems != null)
            {
                int bin = StoreController.Instance.StoreItemArray[BreakfastBinGO[i]._StoreItems.ID].CurrentUpgradeLevel;
                if (bin > 0)
                {
                    BreakfastBinGO[i].GetComponent<SpriteRenderer>().sprite = BreakfastBinGO[i]._StoreItems.GPTableItemUpgrade[bin];
                }

            }
               
        }

        // This wiring must follow the activation above, because each lookup finds its machine
        // through activeSelf; each Set method repeats the lookup itself.
        GetIceCreamControllerInstance();
        SetIceCreamController();

        GetIceCreamControllerInstanceToast();
        SetIceCreamControllerToast();

        GetIceCreamControllerInstanceIceCream();
        SetIceCreamControllerIceCream();
    }
    /// <summary>
    /// Find the juice machine that is active and then return its DrinkPrepareController.
    /// </summary>
    public DrinkPrepareController GetIceCreamControllerInstance()
    {
        // Returns the DrinkPrepareController of the first juice machine, in array order, whose own
        // active flag is set. Parents are not checked, and null is returned when none is active.
        for (int i = 0; i < Singleton<BreakfastGpManager>.Instance.JuiceMachineGO.Length; i++)
        {
            if (Singleton<BreakfastGpManager>.Instance.JuiceMachineGO[i].activeSelf)
            {
                return Singleton<BreakfastGpManager>.Instance.JuiceMachineGO[i].GetComponent<DrinkPrepareController>();
            }
        }
        return null;
    }

    /// <summary>
    /// Set the active juice machine controller in all juice orders.
    /// </summary>
    public void SetIceCreamController()
    {
        // For each glass index, this points the glass's DrinkOrderController and the common timer
        // on the juice machine at the same index to the active machine. JuiceMachineGO therefore
        // needs at least as many entries as there are glasses, and nothing changes when no machine
        // is active.
        for (int i = 0; i < Singleton<BreakfastGpManager>.Instance.UpdateJuiceGlassQuantity.Length; i++)
        {
            //change that DrinkPrepareController here.
            if (GetIceCreamControllerInstance() != null)
            {
                Singleton<BreakfastGpManager>.Instance.UpdateJuiceGlassQuantity[i].GetComponent<DrinkOrderController>()._DrinkPrepareController = GetIceCreamControllerInstance();
                Singleton<BreakfastGpManager>.Instance.JuiceMachineGO[i].GetComponent<DrinkPrepareController>()._CommonTimerController._DrinkPrepareController = GetIceCreamControllerInstance();
            }
        }
    }




    /// <summary>
    /// Find the toast machine that is active and then return its BreakfastIceCreamController.
    /// </summary>
    public BreakfastIceCreamController GetIceCreamControllerInstanceToast()
    {
        // Returns the BreakfastIceCreamController of the first toast machine whose activeSelf is
        // true, or null.
        for (int i = 0; i < Singleton<BreakfastGpManager>.Instance.ToastMachineGO.Length; i++)
        {
            if (Singleton<BreakfastGpManager>.Instance.ToastMachineGO[i].activeSelf)
            {
                return Singleton<BreakfastGpManager>.Instance.ToastMachineGO[i].GetComponent<BreakfastIceCreamController>();
            }
        }
        return null;
    }

    /// <summary>
    /// Set the active toast machine controller in all toast bins.
    /// </summary>
    public void SetIceCreamControllerToast()
    {
        // Every toast bin, active or not, gets the active toast machine's controller; the lookup
        // is repeated for each bin.
        for (int i = 0; i < Singleton<BreakfastGpManager>.Instance.UpdateToastQuantity.Length; i++)
        {
            //change that BreakfastIceCreamController here.
            if (GetIceCreamControllerInstanceToast() != null)
            {
                Singleton<BreakfastGpManager>.Instance.UpdateToastQuantity[i].GetComponent<BreakfastBinController>()._BreakfastIceCreamController = GetIceCreamControllerInstanceToast();
            }
        }
    }




    /// <summary>
    /// Find the ice cream machine that is active and then return its BreakfastIceCreamController.
    /// </summary>
    public BreakfastIceCreamController GetIceCreamControllerInstanceIceCream()
    {
        // Returns the BreakfastIceCreamController of the first ice cream machine whose activeSelf
        // is true, or null.
        for (int i = 0; i < Singleton<BreakfastGpManager>.Instance.IceCreamMachineGO.Length; i++)
        {
            if (Singleton<BreakfastGpManager>.Instance.IceCreamMachineGO[i].activeSelf)
            {
                return Singleton<BreakfastGpManager>.Instance.IceCreamMachineGO[i].GetComponent<BreakfastIceCreamController>();
            }
        }
        return null;
    }

    /// <summary>
    /// Set the active ice cream machine controller in all ice cream orders.
    /// </summary>
    public void SetIceCreamControllerIceCream()
    {
        // Each ice cream order and the common timer on the ice cream machine at the same index get
        // the active controller, so IceCreamMachineGO must be at least as long as
        // UpdateIceCreamQuantity.
        for (int i = 0; i < Singleton<BreakfastGpManager>.Instance.UpdateIceCreamQuantity.Length; i++)
        {
            //change that BreakfastIceCreamController here.
            if (GetIceCreamControllerInstanceIceCream() != null)
            {
                Singleton<BreakfastGpManager>.Instance.UpdateIceCreamQuantity[i].GetComponent<BreakfastOrderController>()._BreakfastIceCreamController = GetIceCreamControllerInstanceIceCream();
                Singleton<BreakfastGpManager>.Instance.IceCreamMachineGO[i].GetComponent<BreakfastIceCreamController>()._CommonTimerController._BreakfastIceCreamController = GetIceCreamControllerInstanceIceCream();
            }
        }
    }
    //##########################################################
}
