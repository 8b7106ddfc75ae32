/*
 * Each frame while the saved IS_INFINITE_LIVES_ACTIVE flag is 1, counts down timeRemaining, shows
 * the infinite panel and the time left, and clears the flag once time runs out.
 * ActiveInfiniteLives sets the flag and the duration. On the first active frame a popup may
 * appear, and InfiniteEnergyClosePop dismisses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteEnergy : Singleton<InfiniteEnergy>
{
    int temp;
    public GameObject InfinitePanelGO;
    public Text timeText;
    public float HeartsTimeLeft;
    public float timeRemaining, totalTime;
    public GameObject InfiniteEnergyPop;

    void Start()
    {
    }
    private void Update()
    {
        float timePassed = EventTimerController.deltaTime;

        Debug.Log("IS_INFINITE_LIVES_ACTIVE :" + PlayerPrefs.GetInt(MyConstants.IS_INFINITE_LIVES_ACTIVE));



        if (PlayerPrefs.GetInt(MyConstants.IS_INFINITE_LIVES_ACTIVE) == 1)
        {
            // oneTimeInfinite is set and never cleared in this class, so the popup check runs only
            // on the first active frame, even across sessions.
            if(!MyUtils.GetBool("oneTimeInfinite"))
            {
                MyUtils.SetBool("oneTimeInfinite", true);
                if (MyUtils.GetBool("CanBringInfinitePop"))
                {
                    PopupAnimation.Instance.PopUpMoveIn(InfiniteEnergyPop);
                    MyUtils.SetBool("CanBringInfinitePop", false);
                }
            }
                

            timeRemaining -= timePassed;
            EventTimerController.timeAfterLastRun = 0;
            InfinitePanelGO.SetActive(true);
            if (timeRemaining < 0)
            {
                Debug.Log("ANDER Q ARHY HO???");
                PlayerPrefs.SetInt(MyConstants.IS_INFINITE_LIVES_ACTIVE, 0);
                InfinitePanelGO.SetActive(false);
            }
            // The text is chosen after the expiry check, so the frame that clears the flag already
            // shows 00:00. Otherwise CeilToInt rounds 4.2 s left up to 5 before formatting.
            timeText.text = PlayerPrefs.GetInt(MyConstants.IS_INFINITE_LIVES_ACTIVE) == 1 ? Numbers.SecToString(Mathf.CeilToInt(timeRemaining)) : "00:00";



        }

        // Pressing L starts a full totalTime period.
        if (Input.GetKeyDown(KeyCode.L)) {
            ActiveInfiniteLives(totalTime);
        }
    }

    public void InfiniteEnergyClosePop() {
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", InfiniteEnergyPop);
        MyUtils.SetBool("CanBringInfinitePop", false);
        AdditionalTutorialController.isUIOpened = false;
    }


    /// <summary>
    /// Sets the flag and starts the countdown at durationInSec.
    /// </summary>
    public void ActiveInfiniteLives(float durationInSec)
    {
        PlayerPrefs.SetInt(MyConstants.IS_INFINITE_LIVES_ACTIVE, 1);
        timeRemaining = durationInSec;


        CurrencyController.Instance.SaveHearts(false);
        CurrencyController.Instance.LoadHearts();
    }

}
