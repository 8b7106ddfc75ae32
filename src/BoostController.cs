/*
 * Drives the boost row on the level selection screen: it opens boost slots by the player's level,
 * toggles which of three boosts are picked for the next game, and shows or closes the locked-boost
 * and purchase popups. The picks live in three static flags rather than on the instance, so
 * GamePlayBoostController can read them to draw ticks and set them when it charges a boost. Start
 * calls Init, which clears the flags and then runs SetBoosts. UI buttons call LockClicked,
 * BoostClicked and the close methods, and a boost with no stock in CurrencyController sends the
 * tap to the shop instead.
 */
using UnityEngine;

public class BoostController : Singleton<BoostController>
{
    #region DECLEARATIONS
    /// <summary>
    /// LockGO and BoostGO are parallel arrays: index 0 is burn proofer, 1 price doubler and 2 insta
    /// cook, matching the stock chosen in SetBoosts; each LockGO entry must carry a BoostInfo, an
    /// Image and a Button.
    /// </summary>
    public GameObject[] LockGO;
    public GameObject[] BoostGO;
    public GameObject BoostInfoPanelGO;
    public GameObject BoostPurchasePanelGO;
    public GameObject CloseGO;
    public GameObject CloseGOPurchaseBoost;
    public UnityEngine.UI.Button BurnProoferBtn;
    public UnityEngine.UI.Button PriceDoublerBtn;
    public UnityEngine.UI.Button InstaCookBtn;
    public UnityEngine.UI.Text unlockInfoText;
    public UnityEngine.UI.Image circleImg;

    /// <summary>
    /// Shown in the inspector, but Init sets it to 3 on Start, so an inspector value is replaced;
    /// it bounds the SetBoosts loop and must not exceed either array's length.
    /// </summary>
    [SerializeField]
    private int currentAvailableBoosts;

    /// <summary>
    /// Static so the pick outlives this screen; set by BoostClicked here and by
    /// GamePlayBoostController when a boost is charged, and cleared by Init and
    /// ResetSelectionBoosts.
    /// </summary>
    public static bool isBurnProoferActive;
    public static bool isPriceDoublerActive;
    public static bool isInstaCookActive;

    #endregion

    #region PROPERTIES

    public int CurrentAvailableBoosts
    {
        get
        {
            return currentAvailableBoosts;
        }

        set
        {
            currentAvailableBoosts = value;
        }
    }

    #endregion

    #region Unity CallBacks
    void Start()
    {
        Init();
    }

    void Update()
    {

    }
    #endregion

    #region USER_DEFINED_METHODS
    public void Init()
    {
        isBurnProoferActive = false;
        isPriceDoublerActive = false;
        isInstaCookActive = false;
        CurrentAvailableBoosts = 3;
        SetBoosts();
    }

    /// <summary>
    /// Only slots whose unlock level has been reached change: the lock's image and button are
    /// turned off and the boost is shown with its stock. For example, at level 4 with unlock levels
    /// 1, 3 and 5, slots 0 and 1 open and slot 2 keeps its lock, which still routes taps to
    /// LockClicked. Nothing relocks a slot, so calling this again after levelling up only opens
    /// more.
    /// </summary>
    public void SetBoosts()
    {
        for (int _i = 0; _i < CurrentAvailableBoosts; _i++)
        {
            BoostInfo _boosts = LockGO[_i].GetComponent<BoostInfo>();
            if (_boosts.UnlockInLevel <= CurrencyController.Instance.CurrentLevel)
            {
                LockGO[_i].gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
                LockGO[_i].gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                BoostGO[_i].SetActive(true);

                // The index picks which stock to show, so the arrays must keep the burn proofer,
                // price doubler, insta cook order.
                if (_i == 0)
                {
                    _boosts.quantityGO.GetComponent<UnityEngine.UI.Text>().text = CurrencyController.Instance.BurnProoferCount.ToString();
                }
                if (_i == 1)
                {
                    _boosts.quantityGO.GetComponent<UnityEngine.UI.Text>().text = CurrencyController.Instance.PriceDoublerCount.ToString();
                }
                if (_i == 2)
                {
                    _boosts.quantityGO.GetComponent<UnityEngine.UI.Text>().text = CurrencyController.Instance.InstaCookCount.ToString();
                }
            }
        }
    }

    public void LockClicked(BoostInfo b_info)
    {
        // Acts only while the boost is still locked, so a tap on an opened slot's lock does
        // nothing here.
        if (CurrencyController.Instance.CurrentLevel < b_info.UnlockInLevel)
        {
            EnableBoostInfoPopup(b_info);
        }
    }

    /// <summary>
    /// When a locked boost is clicked call this method to show boost info to the player
    /// </summary>
    /// <param name="b_info"></param>
    public void EnableBoostInfoPopup(BoostInfo b_info)
    {
        unlockInfoText.text = "To Unlock, Reach Level " + b_info.UnlockInLevel.ToString();
        // The popup animation runs on the panel's first child, so the panel's content must be its
        // child at index 0; both close methods below use the same child.
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(BoostInfoPanelGO.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// When a already unlocked boost is clicked once, enable it.
    /// And if it is clicked again, disable it
    /// </summary>
    /// <param name="b_info"></param>
    public void BoostClicked(BoostInfo b_info)
    {
        // A locked boost ignores the tap. Each branch matches the tag by exact string, so any
        // other TAG does nothing. The three branches share one shape: with stock, a tap flips the
        // tick, the quantity label and the static flag together; with none, the shop opens and the
        // pick is left as it was.
        if (CurrencyController.Instance.CurrentLevel >= b_info.UnlockInLevel)
        {
            if (b_info.TAG == "BurnProofer")
            {
                if (CurrencyController.Instance.BurnProoferCount > 0)
                {
                    if (!b_info.isTickSprEnable)
                    {
                        b_info.isTickSprEnable = true;
                        isBurnProoferActive = true;
                        b_info.tickGO.SetActive(true);
                        b_info.quantityGO.SetActive(false);

                        //check if shop is opened or not
                        if (Singleton<SelectionManager>.Instance.isBurnProofTapped)
                        {
                            // When the selection manager's burn proof flag is set, picking the
                            // boost also closes that panel, turns off this button, clears the flag
                            // and re-enables play and upgrade; unticking later restores none of
                            // these.
                            BurnProoferBtn.interactable = false;
                            Singleton<SelectionManager>.Instance.isBurnProofTapped = false;
                            Singleton<SelectionManager>.Instance.burnProofPanel.gameObject.SetActive(false);
                            Singleton<SelectionManager>.Instance.playBtn.interactable = true;
                            Singleton<SelectionManager>.Instance.upgradeBtn.interactable = true;
                        }
                        //else only direct selection is happed
                    }
                    else
                    {
                        // Unticking clears only the pick; stock is not touched here, since units
                        // are taken when GamePlayBoostController charges ticked boosts.
                        b_info.isTickSprEnable = false;
                        isBurnProoferActive = false;
                        b_info.quantityGO.SetActive(true);
                        b_info.tickGO.SetActive(false);
                    }
                }
                else
                {
                    Singleton<ShopManager>.Instance.EnableShop();
                }
            }
            else if (b_info.TAG == "PriceDoubler")
            {
                if (CurrencyController.Instance.PriceDoublerCount > 0)
                {
                    if (!b_info.isTickSprEnable)
                    {
                        b_info.isTickSprEnable = true;
                        isPriceDoublerActive = true;
                        b_info.tickGO.SetActive(true);
                        b_info.quantityGO.SetActive(false);

                        //check if shop is opened or not
                        if (Singleton<SelectionManager>.Instance.isPriceDoublerTapped)
                        {
                            // Same panel closing as for the burn proofer, for the price doubler
                            // panel.
                            PriceDoublerBtn.interactable = false;
                            Singleton<SelectionManager>.Instance.isPriceDoublerTapped = false;
                            Singleton<SelectionManager>.Instance.priceDoublerPanel.gameObject.SetActive(false);
                            Singleton<SelectionManager>.Instance.playBtn.interactable= true;
                            Singleton<SelectionManager>.Instance.upgradeBtn.interactable = true;
                        }
                    }
                    else
                    {
                        b_info.isTickSprEnable = false;
                        isPriceDoublerActive = false;
                        b_info.quantityGO.SetActive(true);
                        b_info.tickGO.SetActive(false);
                    }
                }
                else
                {
                    Singleton<ShopManager>.Instance.EnableShop();
                }
            }
            else if (b_info.TAG == "InstaCook")
            {
                if (CurrencyController.Instance.InstaCookCount > 0)
                {
                    if (!b_info.isTickSprEnable)
                    {
                        b_info.isTickSprEnable = true;
                        isInstaCookActive = true;
                        b_info.tickGO.SetActive(true);
                        b_info.quantityGO.SetActive(false);
                        //check if shop is opened or not
                        if (Singleton<SelectionManager>.Instance.isInstaCookTapped)
                        {
                            InstaCookBtn.interactable = false;
                            Singleton<SelectionManager>.Instance.isInstaCookTapped = false;
                            Singleton<SelectionManager>.Instance.instaCookPanel.gameObject.SetActive(false);
                            Singleton<SelectionManager>.Instance.playBtn.interactable = true;
                            Singleton<SelectionManager>.Instance.upgradeBtn.interactable = true;
                        }
                    }
                    else
                    {
                        b_info.isTickSprEnable = false;
                        isInstaCookActive = false;
                        b_info.quantityGO.SetActive(true);
                        b_info.tickGO.SetActive(false);
                    }
                }
                else
                {
                    Singleton<ShopManager>.Instance.EnableShop();
                }
            }
        }
    }

    public void CloseBoostInfoPopup()
    {
        // The trigger name must match a parameter on the close button's Animator, and the
        // coroutine is started by name on PopupAnimation, so PopUpScaleOut must exist there under
        // that exact name.
        CloseGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", BoostInfoPanelGO.transform.GetChild(0).gameObject);
    }

    public void ClosePurchaseBooostPopUp()
    {
        CloseGOPurchaseBoost.GetComponent<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", BoostPurchasePanelGO.transform.GetChild(0).gameObject);
    }
    public void BoostInfoOkClicked()
    {
        // Unlike CloseBoostInfoPopup, this plays the tap sound and skips the close button's
        // animation; both scale out the same child.
        SoundController.Instance.TapSound();
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", BoostInfoPanelGO.transform.GetChild(0).gameObject);

    }

    public static void ResetSelectionBoosts()
    {
        // Clears only the three picks; CurrentAvailableBoosts and the slot visuals, including any
        // ticks on BoostInfo, stay as they are.
        isBurnProoferActive = false;
        isPriceDoublerActive = false;
        isInstaCookActive = false;
    }

    #endregion
}
