/*
 * Sets up the steak restaurant gameplay scene from saved progress. On Awake, Init resets the
 * static per-session values, turns on level-gated items, calls SubtractBoost(1), applies
 * bonus-level difficulty and then calls UpdateTableLayOut. That method reads each station's
 * upgrade level from StoreController. It uses that level to turn on plates, machines, ovens, pots,
 * stoves and bin sprites, and to set preparation, cooking and burn times, with InstaCook forcing
 * times to zero. It ends by pointing every glass, bowl and cake slot, and each station's timer, at
 * one shared controller per station type. Start then stops the general music and may play the
 * steak track.
 */
using UnityEngine;

public class SteakGpManager : Singleton<SteakGpManager> {
    /// <summary>
    /// Static values are reset by Init each time this component awakes, so a reloaded scene starts
    /// from zero and unpaused.
    /// </summary>
    public static int customerCount;
    private string remainingTime;
    private int seconds;
    private int minutes;
    private int delay;
    public static int totalMoneyMade;
    public static bool gameIsPaused;

    [Header("Update Item Type : Quantity")]
    public GameObject UpdateSteakPlatesQuantity;
    [Header("Update Item Type : Quantity")]

    public GameObject UpdateFishPlateQuantity;
    public GameObject[] UpdatePlateQuantitySteak;
    public GameObject[] UpdatePlateQuantityFish;

    [Header("Update Item Type : Quantity and Timer")]
    public GameObject UpdateCoffeeMachineTimerQuantity;
    [Header("Update Item Type : Quantity and Timer")]
    public GameObject UpdateCakeOvenTimerQuantity;
    [Header("Update Item Type : Quantity and Timer")]
    public GameObject UpdateBisquePotTimerQuantity;
    public GameObject[] UpdateCoffeeGlassQuantity;
    public GameObject[] UpdateCheeseCakeQuantity;
    public GameObject[] UpdateBisqueBowlQuantity;

    [Header("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateSteakTimerQuantityBurner;
    [Header("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateFishTimerQuantityBurner;
    public GameObject[] UpdateSteakStovesQuantity;
    public GameObject[] UpdateFishStovesQuantity;

    public SpriteRenderer[] UpdateSteakStovesQuantitySPR;
    public SpriteRenderer[] UpdateFishStovesQuantitySPR;

    public GameObject UpdateSteakTimer;
    public GameObject UpdateFishTimer;
    public GameObject[] UnlockItemsAccToLevels;
    public GameObject UnlockFishGrill;
    /// <summary>
    /// Used when the steak or fish burner upgrade level is 0 and InstaCook is off. Upgraded levels
    /// take their time from the store data.
    /// </summary>
    float initialSteakCookingTime = 7f;
    float initialFishCookingTime = 7f;

    public static bool isOutOfCustomerBoostEnable = false;
    public static bool isOutOfTimerBoostEnable = false;

    SoundController _soundController;

    public GameObject[] CoffeeMachineGO;
    public GameObject[] CakeOvenGO;
    public GameObject[] BisquePotGO;

    /// <summary>
    /// Bins whose sprite is replaced with upgraded art in UpdateTableLayOut. Entries without
    /// _StoreItems are skipped.
    /// </summary>
    public SteakBinController[] SteakBinGO;

    private void Awake() {
        Init();
    }
    public void Init() {
        // Time.timeScale survives scene loads, so it is set back to 1 here.
        Time.timeScale = 1;
        Application.targetFrameRate = 50;
        totalMoneyMade = 0;
        gameIsPaused = false;
        seconds = 0;
        minutes = 0;
        delay = 5;
        customerCount = 0;
        isOutOfCustomerBoostEnable = false;
        isOutOfTimerBoostEnable = false;
        // Each unlock check activates matching entries of UnlockItemsAccToLevels, which needs at
        // least six entries. Entries 1 and 2 share one check. Entries 3 and 4 share another with
        // the fish grill, which hides its own sprite and shows its first child instead.
        if (CurrencyController.Instance.CheckToItemsUnlock(73)) {
            UnlockItemsAccToLevels[0].SetActive(true);
        }

        if (CurrencyController.Instance.CheckToItemsUnlock(81)) {
            UnlockItemsAccToLevels[1].SetActive(true);
        }
        if (CurrencyController.Instance.CheckToItemsUnlock(81)) {
                UnlockItemsAccToLevels[2].SetActive(true);
        }
        if (CurrencyController.Instance.CheckToItemsUnlock(87)) {
                UnlockItemsAccToLevels[3].SetActive(true);
                UnlockItemsAccToLevels[4].SetActive(true);
        }
        if (CurrencyController.Instance.CheckToItemsUnlock(87)) {
                UnlockFishGrill.GetComponent<SpriteRenderer>().enabled = false;
                UnlockFishGrill.transform.GetChild(0).gameObject.SetActive(true);
        }
         
        if (CurrencyController.Instance.CheckToItemsUnlock(90)) {
            UnlockItemsAccToLevels[5].SetActive(true);
        }

        CurrencyController.Instance.SubtractBoost(1);
        // A bonus level forces MyConstants.DIFFICULTY to "Hard". Otherwise the difficulty is left
        // as it was.
        if (BonusLevelController.Instance.isBonusLevel) {
            MyConstants.DIFFICULTY = "Hard";
        }
        UpdateTableLayOut();
    }

    // Start is called before the first frame update
    void Start() {
        // Stops the general background music and plays the steak track only when the KEY_SOUND
        // flag reads false.
        _soundController = FindObjectOfType<SoundController>();
        _soundController.DisableBgMusic();
        if (!MyUtils.GetBool(MyConstants.KEY_SOUND)) {
            _soundController.PlaySteakBG();
        }
    }

    public void UpdateTableLayOut() {
        // Levels are read from StoreController by each station's StoreItems ID. Plate levels are
        // counts: level 2 turns on plates 0 and 1, level 0 none. Each plate array needs at least
        // as many entries as the highest level.
        int steakPlateLevel = StoreController.Instance.StoreItemArray[UpdateSteakPlatesQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int fishPlateLevel = StoreController.Instance.StoreItemArray[UpdateFishPlateQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        if (steakPlateLevel > 0) {
            for (int i = 0; i < steakPlateLevel; i++) {
                UpdatePlateQuantitySteak[i].SetActive(true);
            }
        }

        if (fishPlateLevel > 0) {
            for (int i = 0; i < fishPlateLevel; i++) {
                UpdatePlateQuantityFish[i].SetActive(true);
            }
        }


        int coffeeMachineLevel = StoreController.Instance.StoreItemArray[UpdateCoffeeMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int cakeOvenLevel = StoreController.Instance.StoreItemArray[UpdateCakeOvenTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int bisquePotLevel = StoreController.Instance.StoreItemArray[UpdateBisquePotTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;

        Debug.Log("ICE CREAM MACHINE CURRENT LEVEL ::: " + coffeeMachineLevel);

        // Uses <=, so level + 1 machines are turned on. Level 0 activates CoffeeMachineGO[0] and
        // level 2 activates indices 0 to 2, so the array must be longer than the level.
        for (int i = 0; i <= coffeeMachineLevel; i++) {
            Debug.Log("ColaMachineGO ::: " + CoffeeMachineGO[i].activeInHierarchy + "===> i::: " + i);
            CoffeeMachineGO[i].gameObject.SetActive(true);
        }

        // With InstaCook active, every machine's DrinkPrepareController, found on the machine or a
        // parent, gets a zero make time. The block below then leaves that zero in place.
        for (int i = 0; i < CoffeeMachineGO.Length; i++) {
            if (BoostController.isInstaCookActive) {
                CoffeeMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = 0;
            }
        }

        if (coffeeMachineLevel > 0) {
            for (int i = 0; i < CoffeeMachineGO.Length; i++) {
                if (!BoostController.isInstaCookActive) {
                    // Upgrade data is indexed by level minus one: level 1 reads
                    // upgrade[0].subItem[0].amount as the drink time. At level 0 the time set in
                    // the scene is kept.
                    CoffeeMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateCoffeeMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[coffeeMachineLevel - 1].subItem[0].amount;
                }
            }

            // Level 1 adds glass 1 beside glass 0 and sets both animators' machineSpeed to 0.9.
            // Level 2 adds glasses 1 and 2 and sets all three to 1.7. Other levels change no
            // glasses.
            if (coffeeMachineLevel == 1) {
                UpdateCoffeeGlassQuantity[coffeeMachineLevel].gameObject.SetActive(true);
                UpdateCoffeeGlassQuantity[coffeeMachineLevel - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
                UpdateCoffeeGlassQuantity[coffeeMachineLevel].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
            }
            if (coffeeMachineLevel == 2) {
                UpdateCoffeeGlassQuantity[coffeeMachineLevel - 1].gameObject.SetActive(true);
                UpdateCoffeeGlassQuantity[coffeeMachineLevel].gameObject.SetActive(true);
                UpdateCoffeeGlassQuantity[coffeeMachineLevel - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateCoffeeGlassQuantity[coffeeMachineLevel].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateCoffeeGlassQuantity[coffeeMachineLevel - 2].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);

            }
        }


        // Under InstaCook every oven is given a zero make time, whether or not it is turned on
        // below.
        for (int i = 0; i < CakeOvenGO.Length; i++) {
            if (BoostController.isInstaCookActive) {
                CakeOvenGO[i].GetComponent<SteakIceCreamController>().timeToMake = 0;
            }
        }

        // Unlike the coffee machines, only the oven at index cakeOvenLevel is activated and given
        // the upgraded time. Lower ovens keep their scene state, so level 1 turns on oven 1 alone.
        CakeOvenGO[cakeOvenLevel].SetActive(true);
        if (!BoostController.isInstaCookActive) {
            if (cakeOvenLevel > 0) {
                CakeOvenGO[cakeOvenLevel].GetComponent<SteakIceCreamController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateCakeOvenTimerQuantity.GetComponent<StoreItems>().ID].upgrade[cakeOvenLevel - 1].subItem[0].amount;
            }
        }

        // The loop is bounded by the oven count but indexes the cheesecake array. It shows slots 0
        // to cakeOvenLevel, so level 1 shows slots 0 and 1.
        for (int i = 0; i < CakeOvenGO.Length; i++) {
            if (i <= cakeOvenLevel) {
                UpdateCheeseCakeQuantity[i].gameObject.SetActive(true);
            }
        }

        // Bisque pots follow the oven rule. Under InstaCook every pot gets zero time, only pot
        // bisquePotLevel is activated and timed, and bowls 0 to bisquePotLevel are shown.
        for (int i = 0; i < BisquePotGO.Length; i++) {
            if (BoostController.isInstaCookActive) {
                BisquePotGO[i].GetComponent<SteakIceCreamController>().timeToMake = 0;
            }
        }

        BisquePotGO[bisquePotLevel].SetActive(true);
        if (!BoostController.isInstaCookActive) {
            if (bisquePotLevel > 0) {
                BisquePotGO[bisquePotLevel].GetComponent<SteakIceCreamController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateBisquePotTimerQuantity.GetComponent<StoreItems>().ID].upgrade[bisquePotLevel - 1].subItem[0].amount;
            }
        }

        for (int i = 0; i < BisquePotGO.Length; i++) {
            if (i <= bisquePotLevel) {
                UpdateBisqueBowlQuantity[i].gameObject.SetActive(true);
            }
        }


        // For burner upgrades, subItem[0] holds cooking time and subItem[2] burn time. InstaCook
        // zeroes both cooking times here, and the level blocks below skip cooking time under
        // InstaCook but still set burn time.
        int steakTimerLevel = StoreController.Instance.StoreItemArray[UpdateSteakTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int fishTimerLevel = StoreController.Instance.StoreItemArray[UpdateFishTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;

        if (BoostController.isInstaCookActive) {
            UpdateSteakTimer.GetComponent<SteakCookingController>().TotalCookingTime = 0;
            UpdateFishTimer.GetComponent<SteakCookingController>().TotalCookingTime = 0;
        }
        if (steakTimerLevel > 0) {
            if (!BoostController.isInstaCookActive) {
                UpdateSteakTimer.GetComponent<SteakCookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateSteakTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[steakTimerLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            UpdateSteakTimer.GetComponent<SteakCookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateSteakTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[steakTimerLevel - 1].subItem[2].amount;

            // Each upgraded stove shows its first child and hides its own sprite. Level 1 changes
            // stove 0, level 2 stoves 0 and 1, and higher levels change none.
            if (steakTimerLevel == 1) {
                UpdateSteakStovesQuantity[steakTimerLevel - 1].transform.GetChild(0).gameObject.SetActive(true);
                UpdateSteakStovesQuantity[steakTimerLevel - 1].GetComponent<SpriteRenderer>().enabled = false;

            } else if (steakTimerLevel == 2) {

                UpdateSteakStovesQuantity[steakTimerLevel - 1].transform.GetChild(0).gameObject.SetActive(true);
                UpdateSteakStovesQuantity[steakTimerLevel - 2].transform.GetChild(0).gameObject.SetActive(true);
                UpdateSteakStovesQuantity[steakTimerLevel - 1].GetComponent<SpriteRenderer>().enabled = false;
                UpdateSteakStovesQuantity[steakTimerLevel - 2].GetComponent<SpriteRenderer>().enabled = false;

            }

        } else if (steakTimerLevel == 0) {
            // At level 0 the 7-second default applies, unless InstaCook has already set zero.
            if (!BoostController.isInstaCookActive) {
                UpdateSteakTimer.GetComponent<SteakCookingController>().TotalCookingTime = initialSteakCookingTime;
            }
        }


        // Fish burner levels follow the same steps as steak, with their own arrays and timer.
        if (fishTimerLevel > 0) {
            if (!BoostController.isInstaCookActive) {
                UpdateFishTimer.GetComponent<SteakCookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateFishTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[fishTimerLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            UpdateFishTimer.GetComponent<SteakCookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateFishTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[fishTimerLevel - 1].subItem[2].amount;

            if (fishTimerLevel == 1) {
                UpdateFishStovesQuantity[fishTimerLevel - 1].transform.GetChild(0).gameObject.SetActive(true);
                UpdateFishStovesQuantity[fishTimerLevel - 1].GetComponent<SpriteRenderer>().enabled = false;

            } else if (fishTimerLevel == 2) {

                UpdateFishStovesQuantity[fishTimerLevel - 1].transform.GetChild(0).gameObject.SetActive(true);
                UpdateFishStovesQuantity[fishTimerLevel - 2].transform.GetChild(0).gameObject.SetActive(true);
                UpdateFishStovesQuantity[fishTimerLevel - 1].GetComponent<SpriteRenderer>().enabled = false;
                UpdateFishStovesQuantity[fishTimerLevel - 2].GetComponent<SpriteRenderer>().enabled = false;

            }

        } else if (fishTimerLevel == 0) {
            if (!BoostController.isInstaCookActive) {
                UpdateFishTimer.GetComponent<SteakCookingController>().TotalCookingTime = initialFishCookingTime;
            }
        }


        for (int i = 0; i < SteakBinGO.Length; i++) {
            if(SteakBinGO[i]._StoreItems != null) {
                int steakBinLevel = StoreController.Instance.StoreItemArray[SteakBinGO[i]._StoreItems.ID].CurrentUpgradeLevel;
                Debug.Log("STEAK BIN ITEMS ::: CURRENT UPGRADE LEVEL ::: " + steakBinLevel);
                if (steakBinLevel > 0) {
                    // The sprite is indexed by the level itself, not level minus one: level 2
                    // shows GPTableItemUpgrade[2]. Level 0 keeps the scene sprite.
                    SteakBinGO[i].GetComponent<SpriteRenderer>().sprite = SteakBinGO[i]._StoreItems.GPTableItemUpgrade[steakBinLevel];
                }
            }
        }


        // Wiring runs after all activation above, because each lookup picks the first station that
        // is active.
        GetIceCreamControllerInstance();
        SetIceCreamController();

        GetIceCreamControllerInstanceToast();
        SetIceCreamControllerToast();

        GetIceCreamControllerInstanceIceCream();
        SetIceCreamControllerIceCream();
    }

    /// <summary>
    /// Returns the lowest-index coffee machine whose own active flag is set, or null if none is.
    /// activeSelf ignores parents' state. After UpdateTableLayOut this is machine 0, which the
    /// &lt;= loop always turns on.
    /// </summary>
    public DrinkPrepareController GetIceCreamControllerInstance() {
        for (int i = 0; i < Singleton<SteakGpManager>.Instance.CoffeeMachineGO.Length; i++) {
            if (Singleton<SteakGpManager>.Instance.CoffeeMachineGO[i].activeSelf) {
                return Singleton<SteakGpManager>.Instance.CoffeeMachineGO[i].GetComponent<DrinkPrepareController>();
            }
        }

        return null;
    }

    // Set GP ice cream controller to all the glasses
    public void SetIceCreamController() {
        // Each glass i and CoffeeMachineGO[i]'s timer are given the same controller, so
        // CoffeeMachineGO needs at least as many entries as the glass array. The lookup rescans
        // the machines on every call, and when it finds none nothing is assigned.
        for (int i = 0; i < Singleton<SteakGpManager>.Instance.UpdateCoffeeGlassQuantity.Length; i++) {
            if (GetIceCreamControllerInstance() != null) {
                Singleton<SteakGpManager>.Instance.UpdateCoffeeGlassQuantity[i].GetComponent<DrinkOrderController>()._DrinkPrepareController = GetIceCreamControllerInstance();
                Singleton<SteakGpManager>.Instance.CoffeeMachineGO[i].GetComponent<DrinkPrepareController>()._CommonTimerController._DrinkPrepareController = GetIceCreamControllerInstance();
            }
        }
    }

    /// <summary>
    /// Returns the lowest-index pot with activeSelf true, or null. Only pot bisquePotLevel is
    /// activated above, so a lower pot left active in the scene would be returned instead.
    /// </summary>
    public SteakIceCreamController GetIceCreamControllerInstanceToast() {
        for (int i = 0; i < Singleton<SteakGpManager>.Instance.BisquePotGO.Length; i++) {
            if (Singleton<SteakGpManager>.Instance.BisquePotGO[i].activeSelf) {
                return Singleton<SteakGpManager>.Instance.BisquePotGO[i].GetComponent<SteakIceCreamController>();
            }
        }

        return null;
    }

    public void SetIceCreamControllerToast() {
        // Every bowl and each pot's timer get the same pot controller. BisquePotGO is indexed by
        // bowl position, so it must be at least as long as UpdateBisqueBowlQuantity.
        for (int i = 0; i < Singleton<SteakGpManager>.Instance.UpdateBisqueBowlQuantity.Length; i++) {
            if (GetIceCreamControllerInstanceToast() != null) {
                Singleton<SteakGpManager>.Instance.UpdateBisqueBowlQuantity[i].GetComponent<SteakOrderController>()._SteakIceCreamController = GetIceCreamControllerInstanceToast();
                Singleton<SteakGpManager>.Instance.BisquePotGO[i].GetComponent<SteakIceCreamController>()._CommonTimerController._SteakIceCreamController = GetIceCreamControllerInstanceToast();
            }
        }
    }


    /// <summary>
    /// Returns the lowest-index active oven's controller, or null. As with the pots, a lower oven
    /// left active in the scene wins over oven cakeOvenLevel.
    /// </summary>
    public SteakIceCreamController GetIceCreamControllerInstanceIceCream() {
        for (int i = 0; i < Singleton<SteakGpManager>.Instance.CakeOvenGO.Length; i++) {
            if (Singleton<SteakGpManager>.Instance.CakeOvenGO[i].activeSelf) {
                return Singleton<SteakGpManager>.Instance.CakeOvenGO[i].GetComponent<SteakIceCreamController>();
            }
        }

        return null;
    }

    public void SetIceCreamControllerIceCream() {
        // Every cheesecake slot and each oven's timer share the one oven controller. CakeOvenGO is
        // indexed by slot position and must be at least as long as the slot array.
        for (int i = 0; i < Singleton<SteakGpManager>.Instance.UpdateCheeseCakeQuantity.Length; i++) {
            if (GetIceCreamControllerInstanceIceCream() != null) {
                Singleton<SteakGpManager>.Instance.UpdateCheeseCakeQuantity[i].GetComponent<SteakOrderController>()._SteakIceCreamController = GetIceCreamControllerInstanceIceCream();
                Singleton<SteakGpManager>.Instance.CakeOvenGO[i].GetComponent<SteakIceCreamController>()._CommonTimerController._SteakIceCreamController = GetIceCreamControllerInstanceIceCream();
            }
        }
    }

}
