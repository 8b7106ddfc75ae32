/*
 * Sets up a gameplay scene and applies the player's store upgrades to it. Awake resets the static
 * round state, switches on the unlock items that CurrencyController reports, calls
 * SubtractBoost(1), forces "Hard" difficulty on bonus levels, and then runs UpdateTableLayOut.
 * That method reads each store item's CurrentUpgradeLevel. It uses those levels to turn on trays,
 * pick one of three ice cream machines, enable glass holders, set donut cooking and burn times and
 * swap bin sprites; the insta-cook boost zeroes the machine and cooking times. After the layout is
 * set, the first active machine is wired into every glass holder and machine timer. Start switches
 * to the donut music and, after half a second, pre-fills holders for the combo or trash tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DonutGpManager : Singleton<DonutGpManager>
{
    /// <summary>
    /// Static, so the value outlives scene loads; Init sets it back to 0 for each new round.
    /// </summary>
    public static int customerCount;
    string remainingTime;
    int seconds = 0;
    int minutes = 0;
    int delay = 5;

    /// <summary>
    /// Static like customerCount, and reset in Init together with gameIsPaused.
    /// </summary>
    public static int totalMoneyMade;
    public static bool gameIsPaused = false;

    [Header("Update Item Type : Quantity")]
    public GameObject[] UpdateItemQuantity;
    /// <summary>
    /// Needs at least level*2 entries for the highest level an UpdateItemQuantity item can reach.
    /// </summary>
    public GameObject[] UpdateTrayQuantity;

    [Header("Update Item Type : Quantity and Timer")]
    public GameObject[] UpdateItemTimerQuantity;
    /// <summary>
    /// Indexed at level-1 and level, so level 2 needs three entries. SetIceCreamController indexes
    /// IceCreamMachineGO with the same index, so that array must be at least as long as this one.
    /// </summary>
    public GameObject[] UpdateIcecreamGlassQuantity;

    [Header("Update Item Type : Quantity, Timer and Burner")]
    public GameObject[] UpdateItemTimerQuantityBurner;
    public GameObject UpdateStovesQuantity;
    public GameObject UpdateDonutTimer;

    /// <summary>
    /// Three entries, switched on by the unlock checks for 2, 4 and 6.
    /// </summary>
    public GameObject[] UnlockItemsAccToLevels;

    public static bool isOutOfCustomerBoostEnable;
    public static bool isOutOfTimerBoostEnable;
    /// <summary>
    /// One machine per upgrade level from 0 to 2; UpdateTableLayOut indexes it directly by level.
    /// </summary>
    public GameObject[] IceCreamMachineGO;
    public BinController[] TableBinGO;
    public GameObject[] customerOrderProducts;
    public GameObject[] orderIngredients;

    SoundController _soundController;


    [Header("Combo Tutorial Stuff")]
    public GameObject SimpleDonutGO;
    [Header("Combo Tutorial Stuff")]
    public GameObject ChocolateDonutGO;
    [Header("Combo Tutorial Stuff")]
    public GameObject JuiceGO;
    [Header("Combo Tutorial Stuff")]
    public GameObject IceCreamHolder1;
    [Header("Combo Tutorial Stuff")]
    public GameObject CookedDonutHolder1;
    [Header("Combo Tutorial Stuff")]
    public GameObject CookedDonutHolder2;
    /// <summary>
    /// Donut cooking time used when the burner is at level 0 and insta-cook is off.
    /// </summary>
    float initialCookingTime = 4;
    /// <summary>
    /// Disabled during the combo tutorial so that only the three pre-filled holders can be tapped.
    /// </summary>
    public Collider2D[] HoldersCollidersForComboTut;

    /// <summary>
    /// Runs in Awake so the statics are reset before any Start in the scene reads them.
    /// </summary>
    void Awake()
    {
        Init();
    }

    void Init()
    {
        Debug.Log("Current Level ::: " + MyConstants.LEVEL_NO);
        Debug.Log("Sub Level ::: " + MyConstants.SUB_LEVEL_NO);
        // Time.timeScale persists across scene loads, so it is set back to normal speed here.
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
        // These checks only ever switch items on; an item that is already active stays active when
        // its check fails.
        if (CurrencyController.Instance.CheckToItemsUnlock(2))
        {
            UnlockItemsAccToLevels[0].SetActive(true);
        }
        if (CurrencyController.Instance.CheckToItemsUnlock(4))
        {
            UnlockItemsAccToLevels[1].SetActive(true);
        }
        if (CurrencyController.Instance.CheckToItemsUnlock(6))
        {
            UnlockItemsAccToLevels[2].SetActive(true);
        }
        CurrencyController.Instance.SubtractBoost(1);

        // Set before UpdateTableLayOut, so anything reading DIFFICULTY during this scene sees the
        // bonus override.
        if (BonusLevelController.Instance.isBonusLevel)
        {
            MyConstants.DIFFICULTY = "Hard";
        }
        UpdateTableLayOut();
    }

    private void Start()
    {
        // A SoundController must exist in the scene; otherwise the next line dereferences null.
        _soundController = FindObjectOfType<SoundController>();
        _soundController.DisableBgMusic();
        // The background track starts only when GetBool(KEY_SOUND) returns false.
        if (!MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            _soundController.PlayDonutBG();
        }
        Debug.Log("GamePlayTutorialController.isComboTutorialActive ::: "+ GamePlayTutorialController.isComboTutorialActive);
        StartCoroutine(IE_InsComboTutorialOBJ());
    }

    IEnumerator IE_InsComboTutorialOBJ()
    {
        // This runs before the wait and after every Awake. It marks the machine busy, so the
        // machine's Update does not start a timer on an empty holder while the tutorial is being
        // prepared.
        if (GamePlayTutorialController.isComboTutorialActive)
        {
            IceCreamController.Instance.isMachineProcessing = true;
        }
        yield return new WaitForSeconds(0.5f);
        if (GamePlayTutorialController.isComboTutorialActive)
        {
            // All listed colliders are turned off first; the three holders filled below re-enable
            // their own colliders afterwards.
            for (int i = 0; i < HoldersCollidersForComboTut.Length; i++)
            {
                HoldersCollidersForComboTut[i].enabled = false;
            }
            Transform donutFilled = Instantiate(SimpleDonutGO.transform, CookedDonutHolder2.transform);
            Transform donutFilled1 = Instantiate(ChocolateDonutGO.transform, CookedDonutHolder1.transform);
            Transform juicy = Instantiate(JuiceGO.transform, IceCreamHolder1.transform);

            // The content list receives the same kind of values that CreateIceCream adds from
            // IngredientController.factoryID, so each holder counts as holding those products when
            // it is served.
            CookedDonutHolder2.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(0);
            CookedDonutHolder2.GetComponent<Collider2D>().enabled = true;
            CookedDonutHolder2.GetComponent<OrderController>().itemToDestroyOnServe = donutFilled.gameObject;
            // Only this holder carries a tutorial string, so it is the only one that reports the
            // first tutorial serve.
            CookedDonutHolder2.GetComponent<OrderController>().tutorialSTR = "ServeFirstOrder";

            CookedDonutHolder1.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(0);
            CookedDonutHolder1.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(2);
            CookedDonutHolder1.GetComponent<Collider2D>().enabled = true;
            CookedDonutHolder1.GetComponent<OrderController>().itemToDestroyOnServe = donutFilled1.gameObject;

            IceCreamHolder1.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(5);
            IceCreamHolder1.GetComponent<Collider2D>().enabled = true;
            IceCreamHolder1.GetComponent<OrderController>().itemToDestroyOnServe = juicy.gameObject;

        }//Trash Tap Tutorial
        else if(GamePlayTutorialController.isTrashTapActive)
        {
            Transform filledChocodonut = Instantiate(ChocolateDonutGO.transform, CookedDonutHolder1.transform);
            CookedDonutHolder1.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(0);
            CookedDonutHolder1.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(2);
            CookedDonutHolder1.GetComponent<Collider2D>().enabled = true;
            CookedDonutHolder1.GetComponent<OrderController>().itemToDestroyOnServe = filledChocodonut.gameObject;
            GamePlayTutorialController.Instance.trashFill.GetComponent<Animator>().SetTrigger("circleFill");
        }
    }

    public void UpdateTableLayOut()
    {
        for (int i = 0; i < UpdateItemQuantity.Length; i++)
        {
            // For each item, trays 0 through 2*level-1 end up active. At level 2, the k=0 pass
            // sets trays 0–3 and j is reset to 2, so the k=1 pass sets trays 2–3 again. At level
            // 3, j is already 6 after k=0, so the later passes do nothing. j restarts at 0 for
            // each item, and every item writes into the same tray array.
            int level = StoreController.Instance.StoreItemArray[UpdateItemQuantity[i].gameObject.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
            int j = 0;
            if (level > 0)
            {
                for (int k = 0; k < level; k++)
                {
                    for (; j < level * 2; j++)
                    {
                        UpdateTrayQuantity[j].SetActive(true);
                    }
                    if (level == 2)
                    {
                        j = level;
                    }
                }
            }
        }

        for (int i = 0; i < UpdateItemTimerQuantity.Length; i++)
        {
            for (int a = 0; a < IceCreamMachineGO.Length; a++)
            {
                // Insta-cook zeroes timeToMake and stops the animator on every machine, not just
                // the active one.
                if (BoostController.isInstaCookActive)
                {
                    IceCreamMachineGO[a].GetComponent<IceCreamController>().timeToMake = 0;
                    IceCreamMachineGO[a].GetComponent<Animator>().enabled = false;
                }
            }
            int level = StoreController.Instance.StoreItemArray[UpdateItemTimerQuantity[i].gameObject.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
            Debug.Log("ICE CREAM MACHINE CURRENT LEVEL ::: " + level);
            // Level 0 keeps machine 0, level 1 keeps machine 1 at machineSpeed 1.5, and level 2
            // keeps machine 2 at speed 2; the others are deactivated.
            if (level == 0)
            {
                IceCreamMachineGO[level].SetActive(true);
                IceCreamMachineGO[level + 1].SetActive(false);
                IceCreamMachineGO[level + 2].SetActive(false);
            }
            if (level > 0)
            {
                if (level == 1)
                {
                    IceCreamMachineGO[level - 1].SetActive(false);
                    IceCreamMachineGO[level].SetActive(true);
                    IceCreamMachineGO[level + 1].SetActive(false);
                    IceCreamMachineGO[level].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.5f);
                }
                else if (level == 2)
                {
                    IceCreamMachineGO[level - 2].SetActive(false);
                    IceCreamMachineGO[level - 1].SetActive(false);
                    IceCreamMachineGO[level].SetActive(true);
                    IceCreamMachineGO[level].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 2f);
                }
               
                for (int a = 0; a < IceCreamMachineGO.Length; a++)
                {
                    Debug.Log("INSTA COOK IS WHAT :::: " + BoostController.isInstaCookActive);
                    if (!BoostController.isInstaCookActive)
                    {
                        // upgrade is zero-based by level, so level 2 reads upgrade[1].subItem[0].
                        // Every machine gets the same time.
                        IceCreamMachineGO[a].GetComponent<IceCreamController>().timeToMake =
                            StoreController.Instance
                            .StoreItemArray[UpdateItemTimerQuantity[i].gameObject.GetComponent<StoreItems>().ID].upgrade[
                                level - 1].subItem[0].amount;
                        Debug.Log("TIME TO MAKE ::: " + IceCreamMachineGO[a].GetComponent<IceCreamController>().timeToMake);
                    }
                }
                // Level 1 enables glasses 0 and 1, and level 2 enables glasses 1 and 2; glass 0 is
                // left in whatever state the scene gave it.
                UpdateIcecreamGlassQuantity[level - 1].gameObject.SetActive(true);
                UpdateIcecreamGlassQuantity[level].gameObject.SetActive(true);
            }
        }

        GetIceCreamControllerInstance();
        // Must run after the machines are switched on or off above, because it wires in whichever
        // machine is active at that moment.
        SetIceCreamController();

        for (int i = 0; i < UpdateItemTimerQuantityBurner.Length; i++)
        {
            int level = StoreController.Instance.StoreItemArray[UpdateItemTimerQuantityBurner[i].gameObject.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
            // At level 0 with insta-cook on, TotalCookingTime stays 0; at any level with
            // insta-cook on, the upgrade cooking time is never applied.
            if (BoostController.isInstaCookActive)
            {
                UpdateDonutTimer.GetComponent<CookingController>().TotalCookingTime = 0;
            }
            if (level > 0)
            {
                if (!BoostController.isInstaCookActive)
                {
                    UpdateDonutTimer.GetComponent<CookingController>().TotalCookingTime =
                        StoreController.Instance.StoreItemArray[UpdateItemTimerQuantityBurner[i].gameObject.GetComponent<StoreItems>().ID].upgrade[level - 1].subItem[0].amount;
                }
                Debug.Log("Stove Burn Time :::: " + i);
                // BurnTime comes from subItem[2] whether or not insta-cook is on, and it is only
                // set when level > 0.
                UpdateDonutTimer.GetComponent<CookingController>().BurnTime =
                    StoreController.Instance.StoreItemArray[UpdateItemTimerQuantityBurner[i].gameObject.GetComponent<StoreItems>().ID].upgrade[level - 1].subItem[2].amount;
                UpdateStovesQuantity.SetActive(true);
            }
            else if (level == 0 && !BoostController.isInstaCookActive)
            {
                UpdateDonutTimer.GetComponent<CookingController>().TotalCookingTime = initialCookingTime;
            }
        }

        for (int i = 0; i < TableBinGO.Length; i++)
        {
            int level = StoreController.Instance.StoreItemArray[TableBinGO[i]._StoreItems.ID].CurrentUpgradeLevel;
            if (level > 0)
            {
                // Only levels above 0 change the sprite, so GPTableItemUpgrade[0] is never applied
                // here and level 0 keeps the scene's sprite.
                TableBinGO[i].GetComponent<SpriteRenderer>().sprite = TableBinGO[i]._StoreItems.GPTableItemUpgrade[level];
            }
        }
    }

    /// <summary>
    /// Returns the first active machine in array order, or null when none is active. It reads the
    /// singleton's arrays, not this instance's.
    /// </summary>
    public IceCreamController GetIceCreamControllerInstance()
    {
        for (int i = 0; i < DonutGpManager.Instance.IceCreamMachineGO.Length; i++)
        {
            if (DonutGpManager.Instance.IceCreamMachineGO[i].activeSelf)
            {
                return DonutGpManager.Instance.IceCreamMachineGO[i].GetComponent<IceCreamController>();
            }
        }
        return null;
    }

    /// <summary>
    /// For each glass index i, the active machine is assigned to glass i's OrderController and to
    /// machine i's timer. Each iteration rescans for the active machine; the result is the same
    /// while no machine changes active state.
    /// </summary>
    public void SetIceCreamController()
    {
        for (int i = 0; i < DonutGpManager.Instance.UpdateIcecreamGlassQuantity.Length; i++)
        {
            if (GetIceCreamControllerInstance() != null)
            {
                DonutGpManager.Instance.UpdateIcecreamGlassQuantity[i].GetComponent<OrderController>()._IceCreamController = GetIceCreamControllerInstance();
                DonutGpManager.Instance.IceCreamMachineGO[i].GetComponent<IceCreamController>()._TimerController._IceCreamController = GetIceCreamControllerInstance();
            }
        }
    }
}
