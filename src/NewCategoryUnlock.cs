/*
 * Controls one category building on the map, for example a donut or burger shop. It compares the
 * owned comment cards with CardsNeededToUnlock to show either the finished building, with its
 * first level and locked levels enabled, or the under-construction building with a progress label.
 * A click on the unfinished building opens the find-cards popup. Opening the store sets the global
 * MyConstants.CATEGORY and refreshes every store's coin bar. Breakfast and steak shops only
 * refresh the card text on Start and skip level loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewCategoryUnlock : MonoBehaviour
{
    public int CardsNeededToUnlock;
    public GameObject UnderConstructionBuilding;
    public GameObject ConstructedBuilding;
    public GameObject FindCardsPanel;
    public GameObject StoreGO;
    public Text CardsNeededTxt;
    public Text CardsNeededTxtCardsTxt;
    public string ShopCategory;
    public Text coinsBarDonutStore;
    public Text coinsBarBurgerStore;
    public Text coinsBarBreakfastStore;
    public Text coinsBarSteakStore;
    public Button CategoryFirstLevel;
    /// <summary>
    /// Guards the cardsNeededBGTxt write; it must be set whenever that label is assigned.
    /// </summary>
    public bool isNotNull;
    public GameObject[] levelsLocked;

    public Text cardsNeededBGTxt;
    public bool isBreakfastOrSteakShop;
	public Image findCardPopUpThumbNail;

	public Sprite thumbNailSPR;
    void Start()
    {
        // CheckForCategoryUnlock runs first, so the unlocked state is already set when
        // UpdateTextAndLoadLevels handles the locked case.
        if (!isBreakfastOrSteakShop)
        {
            CheckForCategoryUnlock();
            UpdateTextAndLoadLevels();
        }
        else if (isBreakfastOrSteakShop)
        {
            UpdateCardsNeededText();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reloads every Level found on the first child of each LevelsRoot child. It then hides any of
    /// the four category loading screens that are still active.
    /// </summary>
    public void UpdateTextAndLoadLevels()
    {
        for (int i = 0; i < SelectionManager.Instance.LevelsRoot.transform.childCount; i++)
        {
			SelectionManager.Instance.LevelsRoot.transform.GetChild(i).transform.GetChild(0).GetComponent<Level>().LoadLevels();
        }
        // This only covers the locked state. With 7 cards and 12 needed, the label reads "7 / 12"
        // and the first level button is disabled.
        if (CurrencyController.Instance.CommentCardCount < CardsNeededToUnlock)
        {
            if (isNotNull)
            {
                cardsNeededBGTxt.text = CurrencyController.Instance.CommentCardCount.ToString() + " / " + CardsNeededToUnlock.ToString();
            }
            UnderConstructionBuilding.SetActive(true);
            ConstructedBuilding.SetActive(false);
            CategoryFirstLevel.interactable = false;
        }
        if (EnableAssetLoadingScreen.Instance.DonutLoadingFull.activeInHierarchy == true)
        {
            EnableAssetLoadingScreen.Instance.DonutLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        if (EnableAssetLoadingScreen.Instance.BurgerLoadingFull.activeInHierarchy == true)
        {
            EnableAssetLoadingScreen.Instance.BurgerLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        if (EnableAssetLoadingScreen.Instance.BreakfastLoadingFull.activeInHierarchy == true)
        {
            EnableAssetLoadingScreen.Instance.BreakfastLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
        if (EnableAssetLoadingScreen.Instance.SteakLoadingFull.activeInHierarchy == true)
        {
            EnableAssetLoadingScreen.Instance.SteakLoadingFull.SetActive(false);
            Debug.Log("Loading Screen Disabled ");
        }
    }

    public void UpdateCardsNeededText()
    {
        if (CurrencyController.Instance.CommentCardCount < CardsNeededToUnlock)
        {
            if (isNotNull)
                cardsNeededBGTxt.text = CurrencyController.Instance.CommentCardCount.ToString() + " / " + CardsNeededToUnlock.ToString();

            UnderConstructionBuilding.SetActive(true);
            ConstructedBuilding.SetActive(false);
            CategoryFirstLevel.interactable = false;
        }
    }

    /// <summary>
    /// Makes the button on each locked level's first child clickable; CheckForCategoryUnlock only
    /// activates those objects.
    /// </summary>
    public void UnlockLevels()
    {
        for (int i = 0; i < levelsLocked.Length; i++)
        {
            levelsLocked[i].transform.GetChild(0).GetComponent<Button>().interactable = true;
        }
    }
    public void CheckForCategoryUnlock()
    {

        if (CurrencyController.Instance.CommentCardCount >= CardsNeededToUnlock)
        {
            ConstructedBuilding.SetActive(true);
            UnderConstructionBuilding.SetActive(false);
            CategoryFirstLevel.interactable = true;
            // Activates every entry in levelsLocked, but their buttons stay as they were until
            // UnlockLevels runs.
            for (int i = 0; i < levelsLocked.Length; i++)
            {
                levelsLocked[i].SetActive(true);
            }

        }

    }

    /// <summary>
    /// Nothing happens once the finished building is showing. The popup shows "You Have" with the
    /// owned and needed counts, such as "You Have 7/12".
    /// </summary>
    public void BuildingClicked()
    {
        if (UnderConstructionBuilding.activeInHierarchy)
        {
			findCardPopUpThumbNail.sprite = thumbNailSPR;
            CardsNeededTxt.text = "You Have " + CurrencyController.Instance.CommentCardCount.ToString() + "/" + CardsNeededToUnlock.ToString();
            CardsNeededTxtCardsTxt.text = " Cards";
            PopupAnimation.Instance.PopUpMoveIn(FindCardsPanel);
        }
    }

    /// <summary>
    /// A ShopCategory other than the four names handled here leaves MyConstants.CATEGORY as it was.
    /// </summary>
    public void EnableStore()
    {
        if (ShopCategory == "Donut")
        {
            MyConstants.CATEGORY = MyConstants.CATEGORY_DONUT;
        }

        else if (ShopCategory == "Burger")
        {
            MyConstants.CATEGORY = MyConstants.CATEGORY_BURGER;
        }

        else if (ShopCategory == "Breakfast")
        {
            MyConstants.CATEGORY = MyConstants.CATEGORY_BREAKFAST;
        }

        else if (ShopCategory == "Steak")
        {
            MyConstants.CATEGORY = MyConstants.CATEGORY_STEAK;
        }
        // All four coin bars get the same coin total, whichever store is opening.
        coinsBarDonutStore.text = CurrencyController.Instance.Coins.ToString();
        coinsBarBurgerStore.text = CurrencyController.Instance.Coins.ToString();
        coinsBarBreakfastStore.text = CurrencyController.Instance.Coins.ToString();
        coinsBarSteakStore.text = CurrencyController.Instance.Coins.ToString();
        StoreGO.SetActive(true);

    }

    public void FindCardsPopUpDisable(GameObject FindCardsPanelBG)
    {

        // Closes the popup through PopupAnimation's PopUpScaleOut coroutine, started by name.
        FindCardsPanelBG.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", FindCardsPanelBG);
    }

    /// <summary>
    /// Hides the popup background's parent, not the background itself, after 0.9 seconds.
    /// </summary>
    IEnumerator IE_DisableGOOnPopUpClose(GameObject FindCardsPanelBG)
    {
        yield return new WaitForSeconds(0.9f);
        FindCardsPanelBG.transform.parent.gameObject.SetActive(false);
    }
}
