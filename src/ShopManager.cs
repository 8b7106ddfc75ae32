/*
 * Runs the shop popup: opening and closing it, switching between its spoon and boost tabs, and
 * buying boost packs with spoons. A purchase is staged across calls. GetCost stores the price,
 * GetType stores the pack and opens the confirmation popup after a short delay, and
 * PurchaseBoostOkClicked later spends the stored pair. Spoon and boost counts live in
 * CurrencyController. After a purchase the balance is saved, the spoon label on the menu or event
 * selection screen is refreshed, and the six quantity labels are rewritten from the stored counts.
 * Popup motion is handed to the PopupAnimation singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : Singleton<ShopManager> {

    public GameObject ShopPopup;
    public GameObject CloseButtonGO;
    public GameObject OutofSpoonCloseButtonGO;
    public GameObject SpoonPanelGO;
    public GameObject BoostPanelGO;
    public GameObject OutOfSpoonsPopup;

    public Image spoonPanelImg;
    public Image boostPanelImg;

    public Image spoonBtnImg;
    public Image boostBtnImg;

    public Button spoonSectionButton;
    public Button boostSectionButton;

    public Text BurnProoferQtyText;
    public Text DazzlerQtyText;
    public Text TimerQtyText;
    public Text CustomerQtyText;
    public Text PriceDoublerQtyText;
    public Text InstaCookQtyText;

    /// <summary>
    /// Picks which selection screen gets its spoon label refreshed after a purchase:
    /// EventSelectionManager when true, SelectionManager otherwise.
    /// </summary>
    public bool isChristmasScreen;

    /// <summary>
    /// Starts true, so the first PopClicked call switches to the spoon tab.
    /// </summary>
    bool isBoostOpen = true;

    // Start is called before the first frame update
    void Start() {
        // Fills the six quantity labels from the saved counts before the first frame.
        UpdateBoostTexts();
    }

    // Update is called once per frame
    void Update() {

    }

    public void EnableShop() {
        // The popup's first child is animated, not the popup root, so each popup needs its
        // animated content as child 0.
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(ShopPopup.transform.GetChild(0).gameObject);
    }

    public void HidePopup() {
        CloseButtonGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        // PopUpScaleOut is started by name on the PopupAnimation object, so the coroutine runs
        // there and needs a method of that name taking one argument.
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", ShopPopup.transform.GetChild(0).gameObject);
    }

    public void PopClicked() {
        Debug.Log("IS BOOST OPEN ::: " + isBoostOpen);
        // Each click flips the tab. The selected tab has its button image hidden, its label in
        // orange Color32(176, 84, 0) and its button non-interactable. The other tab gets a white
        // label and a clickable button. The boost panel image is enabled in both branches.
        if (isBoostOpen == true) {
            Debug.Log("IS BOOST OPEN123 ::: " + isBoostOpen);
            isBoostOpen = false;
            spoonBtnImg.enabled = false;
            boostBtnImg.enabled = true;
            spoonPanelImg.enabled = true;
            spoonSectionButton.interactable = false;
            SpoonPanelGO.SetActive(true);
            BoostPanelGO.SetActive(false);
            boostPanelImg.enabled = true;
            boostSectionButton.interactable = true;
            spoonBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color32(176, 84, 0, 255);
            boostBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
        } else {
            Debug.Log("IS BOOST OPEN456 ::: " + isBoostOpen);
            isBoostOpen = true;
            spoonBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
            boostBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color32(176, 84, 0, 255);
            spoonBtnImg.enabled = true;
            boostBtnImg.enabled = false;
            spoonPanelImg.enabled = false;
            spoonSectionButton.interactable = true;
            SpoonPanelGO.SetActive(false);
            BoostPanelGO.SetActive(true);
            boostPanelImg.enabled = true;
            boostSectionButton.interactable = false;
        }
    }
    public GameObject PurchaseConfirmPop;

    /// <summary>
    /// Purchase state held between clicks. Both values are read only when OK is pressed, so GetCost
    /// must run before OK for the balance check to use the right price.
    /// </summary>
    int Cost;
    int Type;

    public void GetCost(int cost) {
        Cost = cost;
    }

    /// <summary>
    /// Storing the type is what opens the confirmation, 0.2 seconds later.
    /// </summary>
    public void GetType(int type) {
        Type = type;
        StartCoroutine(IE_BringConfirmationPop());
    }

    IEnumerator IE_BringConfirmationPop() {
        yield return new WaitForSeconds(0.2f);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(PurchaseConfirmPop.transform.GetChild(0).gameObject);
    }

    public void PurchaseBoostOkClicked() {
        StartCoroutine(BoostClicked(Type, Cost));
    }

    /// <summary>
    /// The balance check reads the Cost field, while the amount taken depends only on type: 50
    /// spoons for 1, 38 for 2 and 100 for 3 to 6, each adding 3 of the matching boost. Types 1, 5
    /// and 6 also call BoostController.SetBoosts. A type outside 1 to 6 takes and adds nothing but
    /// still saves, refreshes the labels and closes the confirmation.
    /// </summary>
    IEnumerator BoostClicked(int type, int cost) {
        yield return new WaitForSeconds(0.2f);
        if (CurrencyController.Instance.CheckForSpoonsAvailibility(Cost)) {
            if (type == 1) {
                CurrencyController.Instance.SubtractSpoons(50, false);
                CurrencyController.Instance.AddBurnProoferBoost(3, false);
                Singleton<BoostController>.Instance.SetBoosts();
            } else if (type == 2) {
                CurrencyController.Instance.SubtractSpoons(38, false);
                CurrencyController.Instance.AddDazzlerBoost(3, false);
            } else if (type == 3) {
                CurrencyController.Instance.SubtractSpoons(100, false);
                CurrencyController.Instance.AddExtraTimerBoost(3, false);
            } else if (type == 4) {
                CurrencyController.Instance.SubtractSpoons(100, false);
                CurrencyController.Instance.AddExtraCustomerBoost(3, false);
            } else if (type == 5) {
                CurrencyController.Instance.SubtractSpoons(100, false);
                CurrencyController.Instance.AddPriceDoublerBoost(3, false);
                Singleton<BoostController>.Instance.SetBoosts();
            } else if (type == 6) {
                CurrencyController.Instance.SubtractSpoons(100, false);
                CurrencyController.Instance.AddInstaCookBoost(3, false);
                Singleton<BoostController>.Instance.SetBoosts();
            }
            CurrencyController.Instance.SaveCurrency();
            if (!isChristmasScreen) {
                Singleton<SelectionManager>.Instance.UpdateSpoonsText();
            } else {
                Singleton<EventSelectionManager>.Instance.UpdateSpoonsText();
            }
            UpdateBoostTexts();
            Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", PurchaseConfirmPop.transform.GetChild(0).gameObject);

        } else {
            // When the check fails the confirmation popup is left open and the out-of-spoons popup
            // is brought in as well.
            Singleton<PopupAnimation>.Instance.PopUpMoveIn(OutOfSpoonsPopup.transform.GetChild(0).gameObject);
        }
    }

    public void CloseOutOfSpoonPopup() {
        OutofSpoonCloseButtonGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", OutOfSpoonsPopup.transform.GetChild(0).gameObject);
    }

    public void UpdateBoostTexts() {
        // Sets the boost tab label to the selected-tab orange on every call, including each
        // refresh after a purchase.
        boostBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color32(176, 84, 0, 255);
        BurnProoferQtyText.text = CurrencyController.Instance.BurnProoferCount.ToString();
        DazzlerQtyText.text = CurrencyController.Instance.DazzlerCount.ToString();
        TimerQtyText.text = CurrencyController.Instance.ExtraTimerCount.ToString();
        CustomerQtyText.text = CurrencyController.Instance.ExtraCustomerCount.ToString();
        PriceDoublerQtyText.text = CurrencyController.Instance.PriceDoublerCount.ToString();
        InstaCookQtyText.text = CurrencyController.Instance.InstaCookCount.ToString();
    }
}
