/*
 * Drives the store's info popup and the upgrade purchase. PopupEnable fills and opens the popup
 * for a clicked StoreItems and remembers that item in StoreItemLocal. PopupUpgradeClicked then
 * spends coins on that item's next upgrade, advances its level, refreshes its button and coin
 * labels, and saves store and currency. PopupDisable closes the popup and, after a delay, hides
 * every sub-panel PopupEnable turned on. Item data comes from
 * StoreController.Instance.StoreItemArray indexed by item ID, and the item types Coins, Quantity
 * and TimerAndQuantity choose which values and panels appear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreManager : Singleton <StoreManager>
{
	#region VARIABLES
	public bool InLoadingStore;

	public GameObject DonutStoreGO;
	public GameObject BurgerStoreGO;
	public GameObject BreakfastStoreGO;
	public GameObject SteakStoreGO;

	public Transform storeRoot;
	public Transform burgerStoreRoot;
	public Transform breakfastStoreRoot;
	public Transform steakStoreRoot;
	public GameObject ItemsInfoPanel;

	public GameObject ClosePanel;

	public ItemsInfoManager _ItemsInfoManager;

	public Text nameText;
	public Image coinsArrow;
	public Image timerArrow;
	public Image quantityArrow;
	public Text coinsBeforeUpgradeText;
	public Text coinsAfterUpgradeText; 
	public Text timerBeforeUpgradeText;
	public Text timerAfterUpgradeText;
	public Text quantityBeforeUpgradeText;
	public Text quantityAfterUpgradeText;

	public GameObject UpgradeParent;

	/// <summary>
	/// Item whose popup was opened last. PopupUpgradeClicked acts on it, so PopupEnable must run
	/// before an upgrade click.
	/// </summary>
	StoreItems StoreItemLocal;
	public Text coinsBarDonutStore;
	public Text coinsBarBurgerStore;
	public Text coinsBarBreakfastStore;
	public Text coinsBarSteakStore;

	public Button upgradeBtnLocal;
	public Button UnlockOKButton;

	#endregion

	#region UNITY FUNCTIONS
	void Start () {
		SetUpStore ();
	}


	void Update ()
	{
		
	}
	#endregion

	#region CUSTOM FUNCTIONS
	public void SetUpStore ()
	{
		
	}

	public void PopupEnable (StoreItems item)
	{
		string type = item.type;
		string storeName = item.Name;
		StoreItemLocal = item;

		// Locked items go to the final else branch, which shows only the unlock requirement.
		if (CurrencyController.Instance.CheckToItemsUnlock (StoreController.Instance.StoreItemArray [item.ID].UnlockInLevel)) {
			// All before/after rows are shown again first, because the fully upgraded branch below
			// hides some of them and PopupDisable does not restore them.
			coinsBeforeUpgradeText.transform.parent.gameObject.SetActive (true);
			coinsArrow.transform.parent.gameObject.SetActive (true);
			quantityBeforeUpgradeText.transform.parent.gameObject.SetActive (true);
			// The quantity arrow is toggled through its own object, not its parent, here and in
			// the fully upgraded branch.
			quantityArrow.transform.gameObject.SetActive (true);
			timerBeforeUpgradeText.transform.parent.gameObject.SetActive (true);
			timerArrow.transform.parent.gameObject.SetActive (true);

			if (StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel < StoreController.Instance.StoreItemArray [item.ID].upgrade.Length) {
				upgradeBtnLocal.gameObject.SetActive (true);

				// At level 0 the before value is the entry's Final field and the after value comes
				// from upgrade[0]. At level 1 both come from the table: upgrade[0] before and
				// upgrade[1] after. Other levels leave these texts as they were.
				if (StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel == 0) {
				
					if (type == "Coins") {
						coinsBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].FinalCoins.ToString ();
						coinsAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [0].amount.ToString ();
					} else if (type == "Quantity") {
						quantityBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].FinalQuantity.ToString ();
						quantityAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [0].amount.ToString ();
					} else if (type == "TimerAndQuantity") {
						quantityBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].FinalQuantity.ToString ();
						quantityAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [1].amount.ToString ();
						timerBeforeUpgradeText.text =  StoreController.Instance.StoreItemArray [item.ID].FinalTimer.ToString ();
						timerAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [0].amount.ToString ();
					}
				} else if (StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel == 1) {

					if (type == "Coins") {
						coinsBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [0].amount.ToString ();
						coinsAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [0].amount.ToString ();
					} else if (type == "Quantity") {
						quantityBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [0].amount.ToString ();
						quantityAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [0].amount.ToString ();
					} else if (type == "TimerAndQuantity") {
						quantityBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [1].amount.ToString ();
						quantityAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [1].amount.ToString ();
						timerBeforeUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [0].amount.ToString ();
						timerAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].subItem [0].amount.ToString ();
					}
				}

			} else {
				// Fully upgraded: no upgrade button, and only the last bought value from
				// upgrade[level - 1], without before values or arrows. With three upgrades, level
				// 3 shows upgrade[2].
				upgradeBtnLocal.gameObject.SetActive (false);

				_ItemsInfoManager.UpgradePanel.SetActive (true);
				if (type == "Coins") {
					coinsBeforeUpgradeText.transform.parent.gameObject.SetActive (false);
					coinsArrow.transform.parent.gameObject.SetActive (false);
					Debug.Log ("Current Upgrade Level ::: " + StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel);

					coinsAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [0].amount.ToString ();
				} else if (type == "Quantity") {
					quantityBeforeUpgradeText.transform.parent.gameObject.SetActive (false);
					quantityArrow.transform.gameObject.SetActive (false);

				quantityAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [0].amount.ToString ();
				} else if (type == "TimerAndQuantity") {
					quantityBeforeUpgradeText.transform.parent.gameObject.SetActive (false);
					quantityArrow.transform.gameObject.SetActive (false);
					quantityAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [1].amount.ToString ();
					timerBeforeUpgradeText.transform.parent.gameObject.SetActive (false);
					timerArrow.transform.parent.gameObject.SetActive (false);
					timerAfterUpgradeText.text = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel - 1].subItem [0].amount.ToString ();
				}
			}
				
			// activate panels based on item type
			if (type == "Coins") {
				_ItemsInfoManager.CoinsPanel.SetActive (true);
			} else if (type == "Quantity") {
				_ItemsInfoManager.QuantityPanel.SetActive (true);
			} else if (type == "TimerAndQuantity") {
				_ItemsInfoManager.TimerPanel.SetActive (true);
				_ItemsInfoManager.QuantityPanel.SetActive (true);
			}

			// Affordability is checked only while an upgrade remains; the check gets the next
			// upgrade's cost.
			if (StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel < StoreController.Instance.StoreItemArray [item.ID].upgrade.Length) {
				if (!CurrencyController.Instance.CheckForCoinsAvailibility (StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].cost)) {
					_ItemsInfoManager.UpgradePanel.SetActive (true);
					// activate panels based on item type
					if (type == "Coins") {
						_ItemsInfoManager.CoinsPanel.SetActive (true);
					} else if (type == "Quantity") {
						_ItemsInfoManager.QuantityPanel.SetActive (true);
					} else if (type == "TimerAndQuantity") {
						_ItemsInfoManager.TimerPanel.SetActive (true);
						_ItemsInfoManager.QuantityPanel.SetActive (true);
					}

					// Shortfall shown to the player. A cost of 500 with 320 coins gives "Need
					// 180", and the upgrade button is then hidden.
					int reqCoins = StoreController.Instance.StoreItemArray [item.ID].upgrade [StoreController.Instance.StoreItemArray [item.ID].CurrentUpgradeLevel].cost - CurrencyController.Instance.Coins;
					_ItemsInfoManager.coinsNeedText.text = "Need " + reqCoins;

					_ItemsInfoManager.RequiredInfoPanel.SetActive (true);
					upgradeBtnLocal.gameObject.SetActive (false);
				} else {
					_ItemsInfoManager.UpgradePanel.SetActive (true);
				}
			}

		} else {
			upgradeBtnLocal.gameObject.SetActive (false);
			// UnlockInLevel is shown plus one, so UnlockInLevel 4 reads "Reach Level 5".
			_ItemsInfoManager.levelReqText.text = "To Unlock, Reach Level " + (StoreController.Instance.StoreItemArray [item.ID].UnlockInLevel + 1);
			_ItemsInfoManager.UnlockInfoPanel.SetActive (true);
		}

		nameText.text = storeName;

		// The animated window is the info panel's first child.
		PopupAnimation.Instance.PopUpMoveIn (ItemsInfoPanel.transform.GetChild (0).gameObject);
		// Buttons are enabled again here because PopupDisable turns off the button it is given.
		upgradeBtnLocal.interactable = true;
		UnlockOKButton.interactable = true;
	}

	/// <summary>
	/// Plays the close animation, starts PopupAnimation's PopUpScaleOut coroutine by name on that
	/// component, and disables the passed button so it cannot be pressed again while the popup
	/// closes.
	/// </summary>
	public void PopupDisable (Button upgradeBtn)
	{
		ClosePanel.GetComponent<Animator> ().SetTrigger ("JellyAnimation");
		PopupAnimation.Instance.StartCoroutine ("PopUpScaleOut", ItemsInfoPanel.transform.GetChild (0).gameObject);
		upgradeBtn.interactable = false;

		StartCoroutine (DisableGOonClosePopup ());
	}

	/// <summary>
	/// Waits 0.9 seconds, then hides every sub-panel PopupEnable may have turned on and shows the
	/// upgrade button again, so the next popup starts from that state.
	/// </summary>
	IEnumerator DisableGOonClosePopup ()
	{
		yield return new WaitForSeconds (0.9f);
		_ItemsInfoManager.CoinsPanel.SetActive (false);
		_ItemsInfoManager.QuantityPanel.SetActive (false);
		_ItemsInfoManager.TimerPanel.SetActive (false);
		_ItemsInfoManager.RequiredInfoPanel.SetActive (false);
		_ItemsInfoManager.UpgradePanel.SetActive (false);
		_ItemsInfoManager.UnlockInfoPanel.SetActive (false);
		upgradeBtnLocal.gameObject.SetActive (true);
	}

	/// <summary>
	/// Closes the store of the current MyConstants.CATEGORY. UpgradeParent is hidden once that
	/// category's count of fully upgraded items reaches the number of item objects under its store
	/// root, for example 4 maxed donut items with 4 children under storeRoot.
	/// </summary>
	public void DisableStore ()
	{
		if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT) {
			if (CurrencyController.Instance.MaxUpgradeCountDonut >= storeRoot.childCount) {
				UpgradeParent.SetActive (false);
			}

			SoundController.Instance.TapSound ();
			DonutStoreGO.SetActive (false);
		} else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER) {
			if (CurrencyController.Instance.MaxUpgradeCountBurger >= burgerStoreRoot.childCount) {
				UpgradeParent.SetActive (false);
			}

			SoundController.Instance.TapSound ();
			BurgerStoreGO.SetActive (false);
		} else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST) {
			if (CurrencyController.Instance.MaxUpgradeCountBreakfast >= breakfastStoreRoot.childCount) {
				UpgradeParent.SetActive (false);
			}

			SoundController.Instance.TapSound ();
			BreakfastStoreGO.SetActive (false);
		} else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK) {
			if (CurrencyController.Instance.MaxUpgradeCountSteak >= steakStoreRoot.childCount) {
				UpgradeParent.SetActive (false);
			}

			SoundController.Instance.TapSound ();
			SteakStoreGO.SetActive (false);
		}
	}

	public void PopupUpgradeClicked (Button upgradeBtn)
	{
		PopupDisable (upgradeBtn);

		StoreItemLocal.recommendObj.SetActive (false);
		if (StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel < StoreController.Instance.StoreItemArray [StoreItemLocal.ID].upgrade.Length) {
			// Shows the sprite for the level being bought, indexed before the increment, so
			// ShopItemUpgradeSPR needs upgrade.Length + 1 entries. With 3 upgrades, buying at
			// level 2 reads index 3.
			StoreItemLocal.itemImage.sprite = StoreItemLocal.ShopItemUpgradeSPR [StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel + 1];
		}

		// The cost is read at the current level, before the increment below; the achievement
		// update uses the same cost.
		CurrencyController.Instance.SubtractCoins (StoreController.Instance.StoreItemArray [StoreItemLocal.ID].upgrade [StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel].cost);
		CurrencyController.Instance.UpdateAchievements (8, StoreController.Instance.StoreItemArray [StoreItemLocal.ID].upgrade [StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel].cost);
		SelectionManager.Instance.UpdateCoinsText ();
		// Every category's coin bar gets the new total, whichever store is open.
		coinsBarDonutStore.text = CurrencyController.Instance.Coins.ToString ();
		coinsBarBurgerStore.text = CurrencyController.Instance.Coins.ToString ();
		coinsBarBreakfastStore.text = CurrencyController.Instance.Coins.ToString ();
		coinsBarSteakStore.text = CurrencyController.Instance.Coins.ToString ();

		// The level is advanced before SaveStore, so the saved file holds the new level.
		StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel += 1;


		// The cost label is refreshed only while another upgrade remains; at the end, the block
		// below hides the label instead.
		if (StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel < StoreController.Instance.StoreItemArray [StoreItemLocal.ID].upgrade.Length) {
			StoreItemLocal.costGO.GetComponentInChildren<Text> ().text = StoreController.Instance.StoreItemArray [StoreItemLocal.ID].upgrade [StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel].cost.ToString ();
		}

		StoreController.Instance.SaveStore ();

		// Reaching upgrade.Length marks the item fully upgraded: stars replace the cost, and the
		// category's max count, which DisableStore reads, grows by one.
		if (StoreController.Instance.StoreItemArray [StoreItemLocal.ID].CurrentUpgradeLevel >= StoreController.Instance.StoreItemArray [StoreItemLocal.ID].upgrade.Length) {
			StoreItemLocal.stars.SetActive (true);
			StoreItemLocal.costGO.SetActive (false);
			if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT) {
				CurrencyController.Instance.MaxUpgradeCountDonut += 1;
			} else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER) {
				CurrencyController.Instance.MaxUpgradeCountBurger += 1;
			} else if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST) {
				CurrencyController.Instance.MaxUpgradeCountBreakfast += 1;
			} else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK) {
				CurrencyController.Instance.MaxUpgradeCountSteak += 1;
			}
			Debug.Log ("MAX UPGRADE COUNT ::::: " + CurrencyController.Instance.MaxUpgradeCountDonut);
		}

		// Runs recommendations again on the shelf's parent, so another item can be marked now that
		// this item's marker was cleared above.
		if (SelectionManager.Instance.CurrentStoreShelf) {
			SelectionManager.Instance.CurrentStoreShelf.transform.parent.GetComponent<StoreOnEnable> ().CallRecommendation (SelectionManager.Instance.CurrentStoreShelf.gameObject);
		}

		// Currency is saved after the coin and max-count changes above, so they persist.
		CurrencyController.Instance.SaveCurrency ();
		CurrencyController.Instance.LoadCurrency ();
		CurrencyController.Instance.SaveCurrency();
	}

	#endregion
}
