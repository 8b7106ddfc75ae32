/*
 * Marks one recommended item on a store shelf once the player's level is at least 3. It runs when
 * the shelf is enabled and when CallRecommendation is called after a purchase. RecommentItems
 * tries upgrade levels 0, 1 and 2 in turn. For each level it scans the shelf's children in order
 * for an unlocked item at exactly that level; the first match gets its recommend marker and the
 * search stops.
 */
using UnityEngine;

public class StoreOnEnable : MonoBehaviour {
	public GameObject Store;

	int currentCheck;
	bool isFound;

	void OnEnable () {
		Debug.Log ("Recommendations.");
		Debug.Log ("CurrencyController.Instance.CurrentLevel ::: " + CurrencyController.Instance.CurrentLevel);
		if (CurrencyController.Instance.CurrentLevel >= 3) {
			RecommentItems (Store);
		}
	}

	public void CallRecommendation (GameObject s) {
		if (CurrencyController.Instance.CurrentLevel >= 3) {
			RecommentItems (s);
		}
	}

	public void RecommentItems (GameObject store) {
		isFound = false;
		currentCheck = 0;
		for (int j = 0; j < 3; j++) {
			for (int i = 0; i < store.transform.childCount; i++) {
				for (int k = 0; k < StoreController.Instance.StoreItemArray.Length; k++) {
					if (store.transform.GetChild (i).GetComponent <StoreItems> ().ID == StoreController.Instance.StoreItemArray [k].ID) {
						// The test is strictly greater: an item that unlocks at level 5 is
						// recommended only from level 6 on.
						if (CurrencyController.Instance.CurrentLevel > StoreController.Instance.StoreItemArray [k].UnlockInLevel) {
							if (currentCheck < StoreController.Instance.StoreItemArray [k].upgrade.Length) {
								if (StoreController.Instance.StoreItemArray [k].CurrentUpgradeLevel == currentCheck) {
									store.transform.GetChild (i).GetComponent <StoreItems> ().recommendObj.SetActive (true);
									isFound = true;
									break;
								}
							}
						}
					}
				}
				if (isFound) {
					break;
				}
			}
			if (isFound) {
				break;
			}
			currentCheck++;
		}
	}
}
