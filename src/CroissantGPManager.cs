/*
 * Sets up a croissant round. Awake calls Init, which resets the static round counters and flags,
 * turns on level-gated scene objects and then calls UpdateTableLayOut. UpdateTableLayOut reads the
 * player's store upgrade levels and uses them to enable trays, cocoa machines, cups and stoves, to
 * set make, cook and burn times and to swap bin sprites. Other scripts read the static fields
 * without a reference, and each Init sets them back. GetIceCreamControllerInstance and
 * SetIceCreamController point the cups and machine timers at the first active cocoa machine. Start
 * only switches the background music through the scene's SoundController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class CroissantGPManager : Singleton<CroissantGPManager>
{
    /// <summary>
    /// Static, so every script shares the same count; Init sets it back to 0 at the start of each
    /// round.
    /// </summary>
    public static int customerCount;
    public static int totalMoneyMade;
    private string remainingTime;
    private int seconds, minutes, delay;
    public static bool gameIsPaused;

    [Header("Update Item Type : Quantity")]
    public GameObject UpdateCroissantTrayQuantity;

    [Header("Update Item Type : Quantity")]
    public GameObject UpdateCustardTrayQuantity;

    public GameObject[] UpdateTrayQuantityCroissant;
    public GameObject[] UpdateTrayQuantityCustard;

    [Header("Update Item Type : Quantity and Timer")]
    public GameObject UpdateCocoaMachineTimerQuantity;
    public GameObject[] UpdateCocoaCupQuantity;

    [Header("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateCroissantTimerQuantityBurner;
    public GameObject UpdateCroissantTimer;

    [Header("Update Item Type : Quantity, Timer and Burner")]
    public GameObject UpdateCustardTimerQuantityBurner;
    public GameObject UpdateCustardTimer;

    public GameObject[] UpdateCroissantStovesQuantity;
    public GameObject[] UpdateCustardStovesQuantity;

    public GameObject[] UnlockItemsAccToLevels;

    public static bool isOutOfCustomerBoostEnable;
    public static bool isOutOfTimerBoostEnable;

    public GameObject[] CocoaMachineGO;

    /// <summary>
    /// Cook time in seconds used for a stove whose upgrade level is 0 while insta-cook is off.
    /// </summary>
    private const float initialCroissantCookingTime = 7f, initialCustardCookingTime = 7f;

    public CroissantBinController[] TableBinGO;

	private SoundController _soundController;

	private void Awake()
    {
        Init();
    }

    public void Init()
    {
        // Time.timeScale is global, so this undoes any pause left over from earlier play before
        // the round starts.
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

        // The three checks are independent and several can pass: argument 3 enables entries 0 to
        // 2, 4 enables entry 3 and 9 enables entries 4 and 5. This needs at least six entries in
        // the array.
        if (CurrencyController.Instance.CheckToItemsUnlock(3))
        {
            UnlockItemsAccToLevels[0].SetActive(true);
            UnlockItemsAccToLevels[1].SetActive(true);
            UnlockItemsAccToLevels[2].SetActive(true);

        }
        if (CurrencyController.Instance.CheckToItemsUnlock(4))
        {
            UnlockItemsAccToLevels[3].SetActive(true);

        }
        if (CurrencyController.Instance.CheckToItemsUnlock(9))
        {
            UnlockItemsAccToLevels[4].SetActive(true);
            UnlockItemsAccToLevels[5].SetActive(true);
        }
        CurrencyController.Instance.SubtractBoost(1);
        // A bonus level sets the shared difficulty constant to "Hard" for everything that reads
        // it.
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

		// Burger background music plays only when the KEY_SOUND flag reads false; when it reads
		// true, music stays off after DisableBgMusic.
		if (!MyUtils.GetBool(MyConstants.KEY_SOUND))
		{
			_soundController.PlayBurgerBG();
		}
    }

    public void UpdateTableLayOut()
    {
        // Each tray's store level n enables the first n tray objects, so level 2 turns on entries
        // 0 and 1. Each array needs as many entries as the highest level.
        int CroissantTrayCurrentUpgradeLevel = StoreController.Instance.StoreItemArray[UpdateCroissantTrayQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int CustardTrayCurrentUpgradeLevel = StoreController.Instance.StoreItemArray[UpdateCustardTrayQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        if (CroissantTrayCurrentUpgradeLevel > 0)
        {
            for (int i = 0; i < CroissantTrayCurrentUpgradeLevel; i++)
            {
                UpdateTrayQuantityCroissant[i].SetActive(true);
            }
        }
        if (CustardTrayCurrentUpgradeLevel > 0)
        {
            for (int i = 0; i < CustardTrayCurrentUpgradeLevel; i++)
            {
                UpdateTrayQuantityCustard[i].SetActive(true);
            }
        }

        int CocoaMachineCurrentUp = StoreController.Instance.StoreItemArray[UpdateCocoaMachineTimerQuantity.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        Debug.Log("ICE CREAM MACHINE CURRENT LEVEL ::: " + CocoaMachineCurrentUp);
        // Uses <=, so level 0 still enables machine 0 and level 2 enables machines 0, 1 and 2.
        // CocoaMachineGO needs one more entry than the highest level.
        for (int i = 0; i <= CocoaMachineCurrentUp; i++)
        {
            CocoaMachineGO[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < CocoaMachineGO.Length; i++)
        {
            // With insta-cook active, every machine's DrinkPrepareController gets a make time of
            // 0. GetComponentInParent also finds the component on the machine itself.
            if (BoostController.isInstaCookActive)
            {
                CocoaMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = 0f;
            }
        }
        if (CocoaMachineCurrentUp > 0)
        {
            for (int i = 0; i < CocoaMachineGO.Length; i++)
            {
                if (!BoostController.isInstaCookActive)
                {
                    // Upgrade entries start at level 1, so level n reads upgrade[n - 1]; level 2
                    // reads upgrade[1].subItem[0].amount as the make time. This is skipped while
                    // insta-cook keeps the time at 0.
                    CocoaMachineGO[i].GetComponentInParent<DrinkPrepareController>().timeToMake = StoreController.Instance.StoreItemArray[UpdateCocoaMachineTimerQuantity.GetComponent<StoreItems>().ID].upgrade[CocoaMachineCurrentUp - 1].subItem[0].amount;
                }
            }

            // Level 1 moves cup 0 to a fixed local position, enables cup 1 and runs both at speed
            // 0.9. Level 2 moves cup 0, enables cups 1 and 2 and runs all three at 1.7. Levels
            // above 2 change no cups.
            if (CocoaMachineCurrentUp == 1)
            {
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp - 1].transform.localPosition = new Vector3(-4.455f, -1.195f, 0);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp].gameObject.SetActive(true);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 0.9f);
            }
            if (CocoaMachineCurrentUp == 2)
            {
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp - 2].transform.localPosition = new Vector3(-4.455f, -1.195f, 0);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp - 1].gameObject.SetActive(true);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp].gameObject.SetActive(true);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp - 1].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
                UpdateCocoaCupQuantity[CocoaMachineCurrentUp - 2].gameObject.GetComponent<Animator>().SetFloat("machineSpeed", 1.7f);
            }
            // Cups are rebound only when the machine level is above 0; at level 0 they keep the
            // controller set in the scene.
            GetIceCreamControllerInstance();
            SetIceCreamController();
        }

        int CroissantTimerCurrentUpgradeLevel = StoreController.Instance.StoreItemArray[UpdateCroissantTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;
        int CustardTimerCurrentUpgradeLevel = StoreController.Instance.StoreItemArray[UpdateCustardTimerQuantityBurner.GetComponent<StoreItems>().ID].CurrentUpgradeLevel;

        if (BoostController.isInstaCookActive)
        {
            // CroissantCookingController copies TotalCookingTime into CookingTime only in Awake,
            // so these writes affect instances that wake after this call.
            UpdateCroissantTimer.GetComponent<CroissantCookingController>().TotalCookingTime = 0;
            UpdateCustardTimer.GetComponent<CroissantCookingController>().TotalCookingTime = 0;
        }
        if (CroissantTimerCurrentUpgradeLevel > 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                // For stoves, subItem[0] of the upgrade entry holds the cook time and subItem[2]
                // the burn time. BurnTime is set even while insta-cook keeps the cook time at 0.
                UpdateCroissantTimer.GetComponent<CroissantCookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateCroissantTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[CroissantTimerCurrentUpgradeLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            UpdateCroissantTimer.GetComponent<CroissantCookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateCroissantTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[CroissantTimerCurrentUpgradeLevel - 1].subItem[2].amount;
            // Level 1 enables stove 0 and level 2 enables stoves 0 and 1. Higher levels still set
            // the times but enable no stove here.
            if (CroissantTimerCurrentUpgradeLevel == 1)
            {
                UpdateCroissantStovesQuantity[CroissantTimerCurrentUpgradeLevel - 1].SetActive(true);
            }
            else if (CroissantTimerCurrentUpgradeLevel == 2)
            {
                UpdateCroissantStovesQuantity[CroissantTimerCurrentUpgradeLevel - 1].SetActive(true);
                UpdateCroissantStovesQuantity[CroissantTimerCurrentUpgradeLevel - 2].SetActive(true);
            }
        }
        else if (CroissantTimerCurrentUpgradeLevel == 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                // At level 0 the burn time is not set here, and the stove uses the initial cook
                // time of 7 seconds.
                UpdateCroissantTimer.GetComponent<CroissantCookingController>().TotalCookingTime = initialCroissantCookingTime;
            }
        }
        // This level comes from the custard upgrade item and drives the custard stoves.
        if (CustardTimerCurrentUpgradeLevel > 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                // Same lookup as for croissants: subItem[0] is the cook time, read from
                // upgrade[level - 1].
                UpdateCustardTimer.GetComponent<CroissantCookingController>().TotalCookingTime = StoreController.Instance.StoreItemArray[UpdateCustardTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[CustardTimerCurrentUpgradeLevel - 1].subItem[0].amount;
            }
            Debug.Log("Stove Burn Time :::: ");
            // subItem[2] supplies the burn time; this write happens whether or not insta-cook is
            // active.
            UpdateCustardTimer.GetComponent<CroissantCookingController>().BurnTime = StoreController.Instance.StoreItemArray[UpdateCustardTimerQuantityBurner.GetComponent<StoreItems>().ID].upgrade[CustardTimerCurrentUpgradeLevel - 1].subItem[2].amount;
            if (CustardTimerCurrentUpgradeLevel == 1)
            {
                UpdateCustardStovesQuantity[CustardTimerCurrentUpgradeLevel - 1].SetActive(true);
            }
            else if (CustardTimerCurrentUpgradeLevel == 2)
            {
                UpdateCustardStovesQuantity[CustardTimerCurrentUpgradeLevel - 1].SetActive(true);
                UpdateCustardStovesQuantity[CustardTimerCurrentUpgradeLevel - 2].SetActive(true);

            }
        }
        else if (CustardTimerCurrentUpgradeLevel == 0)
        {
            if (!BoostController.isInstaCookActive)
            {
                // An unupgraded custard stove cooks for the initial 7 seconds.
                UpdateCustardTimer.GetComponent<CroissantCookingController>().TotalCookingTime = initialCustardCookingTime;
            }
        }

        for (int i = 0; i < TableBinGO.Length; i++)
        {
            int CroissantBinCurrentUpgradeLevel = StoreController.Instance.StoreItemArray[TableBinGO[i]._StoreItems.ID].CurrentUpgradeLevel;
            if (CroissantBinCurrentUpgradeLevel > 0)
            {
                // Unlike the upgrade table, the bin sprites are indexed by the level itself, so
                // level 1 uses GPTableItemUpgrade[1]. At level 0 the bin keeps its scene sprite.
                TableBinGO[i].GetComponent<SpriteRenderer>().sprite = TableBinGO[i]._StoreItems.GPTableItemUpgrade[CroissantBinCurrentUpgradeLevel];
            }
        }
    }

    /// <summary>
    /// Returns the DrinkPrepareController on the first active entry of CocoaMachineGO, or null when
    /// none is active. It reads the singleton Instance's arrays rather than this object's.
    /// </summary>
    public DrinkPrepareController GetIceCreamControllerInstance()
    {
        for (int i = 0; i < Singleton<CroissantGPManager>.Instance.CocoaMachineGO.Length; i++)
        {
            if (Singleton<CroissantGPManager>.Instance.CocoaMachineGO[i].activeSelf)
            {
                return Singleton<CroissantGPManager>.Instance.CocoaMachineGO[i].GetComponent<DrinkPrepareController>();
            }
        }
        return null;
    }

    /// <summary>
    /// For each cup index j, cup j's order controller and machine j's timer both get the first
    /// active machine. CocoaMachineGO is indexed with j, so it needs at least as many entries as
    /// UpdateCocoaCupQuantity. When no machine is active, nothing is assigned.
    /// </summary>
    public void SetIceCreamController()
    {
        for (int j = 0; j < Singleton<CroissantGPManager>.Instance.UpdateCocoaCupQuantity.Length; j++)
        {
            if (GetIceCreamControllerInstance() != null)
            {
                Singleton<CroissantGPManager>.Instance.UpdateCocoaCupQuantity[j].GetComponent<DrinkOrderController>()._DrinkPrepareController = GetIceCreamControllerInstance();
                Singleton<CroissantGPManager>.Instance.CocoaMachineGO[j].GetComponent<DrinkPrepareController>()._CommonTimerController._DrinkPrepareController = GetIceCreamControllerInstance();
            }
        }
    }
}
