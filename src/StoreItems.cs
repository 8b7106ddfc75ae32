/*
 * Shows one store button's state from the StoreController entry at index ID and from
 * CurrencyController's level. Once that level reaches the unlock level, the lock is hidden and the
 * button shows either the next upgrade's cost or, when every upgrade is bought, the stars. Clicks
 * are forwarded to StoreManager's popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItems : MonoBehaviour {
	#region VARIABLES
	public string type;
	public string Name;

	public int ID;

	public GameObject lockGO;
	public GameObject stars;
	public GameObject costGO;
	public GameObject recommendObj;
	public Text priceText;
	public Image itemImage;

	public StoreManager _StoreManager;

	public Sprite[] ShopItemUpgradeSPR;
	public Sprite[] GPTableItemUpgrade;
	#endregion

	#region UNITY FUNCTIONS
	void Start () {
		UnlockStoreItem ();
	}

	#endregion

	#region CUSTOM FUNCTIONS
	public void UnlockStoreItem () {
		if (CurrencyController.Instance.CurrentLevel >= StoreController.Instance.StoreItemArray [ID].UnlockInLevel) {
			lockGO.SetActive (false);
			itemImage.enabled = true;
			GetComponent <Button> ().interactable = true;

			// CurrentUpgradeLevel equal to upgrade.Length means every upgrade is bought.
			if (StoreController.Instance.StoreItemArray [ID].CurrentUpgradeLevel < StoreController.Instance.StoreItemArray [ID].upgrade.Length) {
				costGO.SetActive (true);
				costGO.GetComponentInChildren<Text> ().text = StoreController.Instance.StoreItemArray [ID].upgrade [StoreController.Instance.StoreItemArray [ID].CurrentUpgradeLevel].cost.ToString ();
			} else {
				stars.SetActive (true);
			}

		} else {
			GetComponent <Button> ().interactable = true;
		}
	}
		
	public void ItemClicked (StoreItems item) {
		_StoreManager.PopupEnable (item);
	}
	#endregion
}
