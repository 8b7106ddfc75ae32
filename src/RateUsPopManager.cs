/*
 * Shows a rate popup, this object's first child, at set levels. The saved count of Later clicks
 * indexes BringPopAtLevels. RateUsClicked opens RATE_APP_URL and sets CanBringRatePop, so the
 * popup never shows again. LaterClicked moves on to the next listed level. Both log analytics
 * events.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Analytics;

public class RateUsPopManager : MonoBehaviour {

    public Level[] BringPopAtLevels; 
    bool isOneTime, checkForPop;
    public GameObject PanelDailyReward, PanelReward;

    // Start is called before the first frame update
    void Start() {
        StartCoroutine(IE_BringRatePop());
    }

    // Update is called once per frame
    void Update() {

    }

    public void RateUsClicked() {
        AdditionalTutorialController.isUIOpened = false;
        Application.OpenURL(MyConstants.RATE_APP_URL);
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", transform.gameObject.transform.GetChild(0).gameObject);
        PlayerPrefs.SetInt("CanBringRatePop", 1);


        Analytics.CustomEvent("SelectionScreen-RateUsViaRatePopClicked", null);
        FirebaseAnalytics.LogEvent("SelectionScreen", "RateUsViaRatePopClicked", "Completed");
    }

    public void LaterClicked(GameObject popUp) {
        AdditionalTutorialController.isUIOpened = false;
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", popUp);
        PlayerPrefs.SetInt("wasLaterClicked", PlayerPrefs.GetInt("wasLaterClicked") + 1);


        Analytics.CustomEvent("SelectionScreen-LaterViaRatePopClicked", null);
        FirebaseAnalytics.LogEvent("SelectionScreen", "LaterViaRatePopClicked", "Completed");
    }

    IEnumerator IE_BringRatePop() {
        // isUIOpened is set on every Start, even when no popup ends up showing; only the two
        // button handlers clear it.
        AdditionalTutorialController.isUIOpened = true;
        CurrencyController.Instance.LoadCurrency();
        Debug.Log("HERE >>>>>> :::: " + PlayerPrefs.GetInt("wasLaterClicked"));
        // Once Later has been clicked as many times as there are entries, the index is past the
        // end and no popup is shown.
        if (BringPopAtLevels.Length > PlayerPrefs.GetInt("wasLaterClicked")) {
            Debug.Log("HERE >>>>>> :::: ");
            if (CurrencyController.Instance.CurrentLevel == BringPopAtLevels[PlayerPrefs.GetInt("wasLaterClicked")].LevelID && PlayerPrefs.GetInt("CanBringRatePop") == 0) {
                Debug.Log("HERE >>>123333333>>> :::: ");
                // The loop runs at most once. It either sets checkForPop and shows the popup, or
                // breaks if a reward panel is open, which skips the popup for this scene load.
                while (!checkForPop) {
                    if (!PanelDailyReward.activeInHierarchy && !PanelReward.activeInHierarchy) {
                        checkForPop = true;
                        yield return new WaitForSeconds(.3f);
                        PopupAnimation.Instance.PopUpMoveIn(transform.gameObject.transform.GetChild(0).gameObject);
                    }
                    else
                        break;
                }

            }
        }
    }
}
