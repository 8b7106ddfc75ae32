/*
 * Trades 50 spoons for a full set of 5 hearts. It switches on the heart objects, refreshes the
 * spoon text, shows "00:00" on the heart timer and scales its own popup out. Without enough
 * spoons, it moves the out-of-spoons popup in instead.
 */
using UnityEngine;

public class RestoreEnergy : MonoBehaviour
{
    public GameObject outOfSpoonsPanel;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

   
    public void RestoreCompleteEnergy()
    {
        // With exactly 50 spoons the purchase goes ahead and leaves 0.
        if (CurrencyController.Instance.Spoons >= 50)
        {
            CurrencyController.Instance.SubtractSpoons(50, true);
            PlayerPrefs.SetInt(MyConstants.HEARTS, 5);  // full energy i.e. 5 hearts
            // Re-enables heart objects 0 through 4, reading the count back from PlayerPrefs just
            // set.
            for (int i = 0; i < PlayerPrefs.GetInt(MyConstants.HEARTS); i++)
            {
                Singleton<HeartsController>.Instance.hearts[i].SetActive(true);
            }
            Singleton<SelectionManager>.Instance.UpdateSpoonsText();
            if (PlayerPrefs.GetInt(MyConstants.HEARTS) == 5)
            {
                Singleton<HeartsController>.Instance.timeText.text = "00:00";
            }
            // Starts PopupAnimation's coroutine by name on that singleton, passing this object's
            // first child as the popup to scale out.
            Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut",this.gameObject.transform.GetChild(0).gameObject);
        }
        else
        {
            Singleton<PopupAnimation>.Instance.PopUpMoveIn(outOfSpoonsPanel.transform.GetChild(0).gameObject);
        }
    }
}
