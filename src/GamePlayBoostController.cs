/*
 * Handles boosts during a game: it shows unlocked boosts with their stock and tick state, lets the
 * player toggle the three pre-game boosts, charges ticked ones, and spends the dazzler and cupcake
 * boosts on the spot. The three pre-game boosts use the static flags on BoostController, but a
 * click here only flips a BoostInfo's tick; CheckIfBoostIsSelectedOrNot later turns each tick into
 * a spent unit and a set flag. Dazzler and cupcake are spent at once, saved through
 * CurrencyController and tracked by their own static flags, which the coroutines or
 * ResetInGameBoost clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayBoostController : Singleton<GamePlayBoostController>
{
    /// <summary>
    /// Each label is written by tag in EnableBoostsAccToLevel or the instant-boost handlers, so it
    /// must be assigned whenever a boost of that kind is unlocked.
    /// </summary>
    [SerializeField] public UnityEngine.UI.Text burnProoferText, priceDoublerText, instaCookText, cupCakesQtyText, dazzlerQtyText;
    public BoostInfo[] boostInfo;
    public UnityEngine.UI.Button DazzlerButton;

    /// <summary>
    /// Tag values compared with BoostInfo.TAG; BoostClicked here and BoostController use the same
    /// words as literals, so a change here must be made there as well.
    /// </summary>
    public readonly string BurnProofer = "BurnProofer";
    public readonly string Dazzler = "Dazzler";
    public  readonly string PriceDoubler = "PriceDoubler";
    public  readonly string InstaCook = "InstaCook";
    public  readonly string CupCakes = "CupCakes";

    /// <summary>
    /// Static so other code can test whether an instant boost is in effect; set when the boost is
    /// spent.
    /// </summary>
    public static bool isDazzlerOn, isCupCakeOn;
    /// <summary>
    /// Read only by the M key in Update; it needs at least one entry, since CheckMinPatienceBar
    /// reads the first element before looping.
    /// </summary>
    public  List<float> patienceList;
    
    /// <summary>
    /// Taken from each ticked boost's isPermenantSelection before it is charged, so each boost is
    /// paid once, on the first resume after it is ticked, and later resumes take nothing more.
    /// </summary>
    bool onlyOnce;
    public ParticleSystem dazzlingParticles;

    void Start()
    {
        EnableBoostsAccToLevel();
    }

    void Update()
    {
        // Releasing M logs the smallest value in patienceList.
        if (Input.GetKeyUp(KeyCode.M))
        {
            CheckMinPatienceBar(patienceList);
        }
    }

    /// <summary>
    /// Mandatory to call this method to display proper IDs
    /// called in start and get active
    /// </summary>
    public void EnableBoostsAccToLevel()
    {
        // Boosts still locked for the current level are skipped and keep their state. Unlocked
        // ones show their BoostGO, and all but dazzler and cupcake turn off the Image on their own
        // object. The three pre-game boosts copy BoostController's flags into tick and quantity
        // visibility, so a pick made on the selection screen shows here as ticked.
        for (int _i = 0; _i < boostInfo.Length; _i++)
        {
            if (CurrencyController.Instance.CurrentLevel >= boostInfo[_i].UnlockInLevel)
            {
                boostInfo[_i].BoostGO.SetActive(true);

                if (boostInfo[_i].TAG != Dazzler && boostInfo[_i].TAG != CupCakes)
                    boostInfo[_i].GetComponent<UnityEngine.UI.Image>().enabled = false;

                if (boostInfo[_i].TAG == BurnProofer)
                {
                    if (BoostController.isBurnProoferActive)
                    {
                        boostInfo[_i].tickGO.SetActive(true);
                        boostInfo[_i].quantityGO.SetActive(false);
                    }
                    else
                    {
                        boostInfo[_i].tickGO.SetActive(false);
                        boostInfo[_i].quantityGO.SetActive(true);
                    }
                    burnProoferText.text = CurrencyController.Instance.BurnProoferCount.ToString();
                }

                else if (boostInfo[_i].TAG == Dazzler)
                    dazzlerQtyText.text = CurrencyController.Instance.DazzlerCount.ToString();

                else if (boostInfo[_i].TAG == CupCakes)
                    cupCakesQtyText.text = CurrencyController.Instance.CupCakeCount.ToString();

                else if (boostInfo[_i].TAG == PriceDoubler)
                {
                    if (BoostController.isPriceDoublerActive)
                    {
                        boostInfo[_i].tickGO.SetActive(true);
                        boostInfo[_i].quantityGO.SetActive(false);
                    }
                    else
                    {
                        boostInfo[_i].tickGO.SetActive(false);
                        boostInfo[_i].quantityGO.SetActive(true);
                    }
                    priceDoublerText.text = CurrencyController.Instance.PriceDoublerCount.ToString();
                }

                else if (boostInfo[_i].TAG == InstaCook)
                {
                    if (BoostController.isInstaCookActive)
                    {
                        boostInfo[_i].tickGO.SetActive(true);
                        boostInfo[_i].quantityGO.SetActive(false);
                    }
                    else
                    {
                        boostInfo[_i].tickGO.SetActive(false);
                        boostInfo[_i].quantityGO.SetActive(true);
                    }
                    instaCookText.text = CurrencyController.Instance.InstaCookCount.ToString();
                }
            }
        }
    }




    public void CheckIfBoostIsSelectedOrNot()
    {
        // Ticked boosts are locked in by disabling their button and setting isPermenantSelection;
        // unticked ones get their button back. A unit is taken only while isPermenantSelection was
        // still false: a burn proofer ticked with 2 in stock drops to 1 on the first call and
        // stays at 1 on later calls. Stock is saved once per ticked boost, whether or not a unit
        // was taken this time.
        for (int _i = 0; _i < boostInfo.Length; _i++)
        {
            if (boostInfo[_i].isTickSprEnable)
            {
                boostInfo[_i].BoostBtn.interactable = false;
                onlyOnce = boostInfo[_i].isPermenantSelection;
                boostInfo[_i].isPermenantSelection = true;

                if (boostInfo[_i].TAG == BurnProofer)
                {
                    if (!onlyOnce)
                    {
                        onlyOnce = true;
                        CurrencyController.Instance.BurnProoferCount--;
                    }
                    BoostController.isBurnProoferActive = true;
                }
                else if (boostInfo[_i].TAG == PriceDoubler)
                {
                    if (!onlyOnce)
                    {
                        onlyOnce = true;
                        CurrencyController.Instance.PriceDoublerCount--;
                    }
                    BoostController.isPriceDoublerActive = true;
                }

                else if (boostInfo[_i].TAG == InstaCook)
                {
                    if (!onlyOnce)
                    {
                        onlyOnce = true;
                        CurrencyController.Instance.InstaCookCount--;
                    }
                    BoostController.isInstaCookActive = true;
                    // Insta cook also asks each kitchen manager to redraw its table, and the null
                    // checks let any of them be absent.
                    if (Singleton<DonutGpManager>.Instance != null)
                    {
                        Singleton<DonutGpManager>.Instance.UpdateTableLayOut();
                    }
                    if (Singleton<BurgerGpManager>.Instance != null)
                    {
                        Singleton<BurgerGpManager>.Instance.UpdateTableLayOut();
                    }

                    if (Singleton<BreakfastGpManager>.Instance != null)
                    {
                        Singleton<BreakfastGpManager>.Instance.UpdateTableLayOut();
                    }

                    if (Singleton<SteakGpManager>.Instance != null)
                    {
                        Singleton<SteakGpManager>.Instance.UpdateTableLayOut();
                    }
                }
                CurrencyController.Instance.SaveCurrency();
            }
            else
                boostInfo[_i].BoostBtn.interactable = true;
        }
    }

    public void BoostClicked(BoostInfo b_info)
    {
        Debug.Log("is price doubler active" + BoostController.isPriceDoublerActive + "is burn proofer active" + BoostController.isBurnProoferActive + "is insta cook active" + BoostController.isInstaCookActive);

        // Each block is skipped once its boost's flag is set, so after a boost is charged its tick
        // can no longer be toggled here. Unlike BoostController.BoostClicked, a toggle here leaves
        // the static flag alone. Since each block checks a different tag, a click reaches at most
        // one block.
        if (!BoostController.isBurnProoferActive)
        {
            if (CurrencyController.Instance.CurrentLevel >= b_info.UnlockInLevel)
            {
                if (b_info.TAG == "BurnProofer")
                {
                    if (CurrencyController.Instance.BurnProoferCount > 0)
                    {
                        if (!b_info.isTickSprEnable)
                        {
                            b_info.isTickSprEnable = true;
                            b_info.tickGO.SetActive(true);
                            b_info.quantityGO.SetActive(false);
                        }
                        else
                        {
                            b_info.isTickSprEnable = false;
                            b_info.quantityGO.SetActive(true);
                            b_info.tickGO.SetActive(false);
                        }
                    }
                    else
                    {
                        // With no stock the shop opens and the tick is left unchanged.
                        Singleton<ShopManager>.Instance.EnableShop();

                    }
                }
            }
        }
        if (!BoostController.isPriceDoublerActive)
        {
            Debug.Log("is boost active");
            if (CurrencyController.Instance.CurrentLevel >= b_info.UnlockInLevel)
            {
                Debug.Log("is boost unlocked");
                if (b_info.TAG == "PriceDoubler")
                {
                    Debug.Log("is tag correct");
                    if (CurrencyController.Instance.PriceDoublerCount > 0)
                    {
                        Debug.Log("is boost available");
                        if (!b_info.isTickSprEnable)
                        {
                            Debug.Log("IsTickEnable ::: " + b_info.isTickSprEnable);
                            b_info.isTickSprEnable = true;
                            b_info.tickGO.SetActive(true);
                            b_info.quantityGO.SetActive(false);
                        }
                        else
                        {
                            Debug.Log("IsTickEnable ::: " + b_info.isTickSprEnable);
                            b_info.isTickSprEnable = false;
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
        if (!BoostController.isInstaCookActive)
        {
            if (CurrencyController.Instance.CurrentLevel >= b_info.UnlockInLevel)
            {
                if (b_info.TAG == "InstaCook")
                {
                    if (CurrencyController.Instance.InstaCookCount > 0)
                    {
                        if (!b_info.isTickSprEnable)
                        {

                            b_info.isTickSprEnable = true;
                            b_info.tickGO.SetActive(true);
                            b_info.quantityGO.SetActive(false);
                        }
                        else
                        {
                            b_info.isTickSprEnable = false;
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
    }

    public void DazzlerClicked(UnityEngine.UI.Button btn)
    {
        // Refused when out of stock or after the game has finished. The unit is taken and saved at
        // once, and the button stays off until the coroutine ends.
        if (CurrencyController.Instance.DazzlerCount > 0 && !CommonManager.gameIsFinished)
        {
            Debug.Log("Dazzler Clicked !!");
            CurrencyController.Instance.DazzlerCount--;
            dazzlerQtyText.text = CurrencyController.Instance.DazzlerCount.ToString();
            btn.interactable = false;
            isDazzlerOn = true;
            StartCoroutine(StartDazzlingEffect(btn));
            CurrencyController.Instance.SaveCurrency();
        }
    }

    public void CupCakeClicked(UnityEngine.UI.Button btn)
    {
        // The cupcake is spent and saved only when a customer who is not leaving is there to take
        // it; the least patient of those is refilled.
        List<CustomerController> staying = Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers.FindAll(c => !c.isLeaving);
        // Both checks come before any change, so a click with no stock or no staying customer
        // takes nothing.
        if (CurrencyController.Instance.CupCakeCount > 0 && staying.Count > 0)
        {
            CurrencyController.Instance.CupCakeCount--;
            cupCakesQtyText.text = CurrencyController.Instance.CupCakeCount.ToString();
            isCupCakeOn = true;
            CurrencyController.Instance.SaveCurrency();
            // Gets the first staying customer with the lowest patience.
            CustomerController _cc = CheckMinPatienceBar(staying);
            if (!_cc.GetComponent<CustomerController>().isLeaving)
            {
                CurrencyController.Instance.UpdateAchievements(16, 1);
                // Patience is set to a fixed 30 whatever it was before, and the bar fill to 1,
                // which is full.
                _cc.GetComponent<CustomerController>().currentCustomerPatience = 30f;
                _cc.GetComponent<CustomerController>().patienceBarFillFG.fillAmount = 1;
                _cc.popUpOutline.enabled = false;
                _cc.oneTime = false;
            }
        }
    }

    /// <summary>
    /// Particles run for 10 seconds, then the flag clears and the button passed in becomes
    /// clickable again. If this object is disabled or destroyed first, the coroutine stops and
    /// isDazzlerOn stays set until ResetInGameBoost.
    /// </summary>
    IEnumerator StartDazzlingEffect(UnityEngine.UI.Button btn)
    {
        dazzlingParticles.Play();
        yield return new WaitForSeconds(10f);
        dazzlingParticles.Stop();
        isDazzlerOn = false;
        btn.interactable = true;
    }
    /// <summary>
    /// Same 10-second wait for the cupcake flag and button, without particles.
    /// </summary>
    IEnumerator StartCupCakeEffect(UnityEngine.UI.Button btn)
    {
        yield return new WaitForSeconds(10f);
        isCupCakeOn = false;
        btn.interactable = true;
    }

    /// <summary>
    /// Starts from the first entry and replaces it only with a strictly smaller one, so it returns
    /// the lowest patience and, on ties, the earliest. For patiences 5, 3, 3 it starts at 5, index
    /// 1 replaces it with 3, and index 2 does not, since 3 is not below 3. An empty list throws
    /// when the first entry is read.
    /// </summary>
    public CustomerController CheckMinPatienceBar(List<CustomerController> customers)
    {
        CustomerController customerWithSmallestPatience = customers[0];
        for (int j = 0; j < customers.Count; j++)
        {
            for (int i = 0; i < customers.Count; ++i)
            {
                if (customers[j].currentCustomerPatience < customers[i].currentCustomerPatience && customers[j].currentCustomerPatience < customerWithSmallestPatience.currentCustomerPatience)
                {
                    customerWithSmallestPatience = customers[j];
                }
            }
        }
        return customerWithSmallestPatience;
    }

    /// <summary>
    /// Same selection over plain floats, also logging the result.
    /// </summary>
    public float CheckMinPatienceBar(List<float> customers)
    {
        float customerWithSmallestPatience = customers[0];
        for (int j = 0; j < customers.Count; j++)
        {
            for (int i = 0; i < customers.Count; ++i)
            {
                if (customers[j] < customers[i] && customers[j] < customerWithSmallestPatience)
                {
                    customerWithSmallestPatience = customers[j];
                }
            }
        }
        Debug.Log("customerWithSmallestPatience :: " + customerWithSmallestPatience);
        return customerWithSmallestPatience;
    }


    /// <summary>
    /// Clears only the two instant-boost flags. Stock and buttons are not touched, and a running
    /// effect coroutine still re-enables its button when it ends.
    /// </summary>
    public static void ResetInGameBoost()
    {
        isCupCakeOn = false;
        isDazzlerOn = false;
    }
}
