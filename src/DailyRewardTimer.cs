/*
 * Counts timeRemaining down with DailyRewardTimeController.deltaTimeReward until it drops below
 * zero. It then saves CannotRunRewardTimer, opens the reward panel, moves the reward system's
 * debugTime forward by one day and refreshes its UI. Once the flag is saved, Update stops
 * counting, and each later Start opens the panel and adds another day.
 */
using UnityEngine;
using UnityEngine.UI;
using NiobiumStudios;

public class DailyRewardTimer : MonoBehaviour
{
    public float timeRemaining;
    public GameObject DailyRewardPanelGO;

    void Start()
    {
        if (MyUtils.GetBool("CannotRunRewardTimer"))
        {
            Debug.LogError(":::::::: SET ACTIVE TRUE DAILY REWARD GO :::::::");
            DailyRewardPanelGO.SetActive(true);
            // A TimeSpan of (1, 0, 0, 0) is one day, zero hours, minutes and seconds.
            Singleton<NiobiumStudios.DailyRewardsInterface>.Instance.dailyRewards.debugTime = Singleton<NiobiumStudios.DailyRewardsInterface>.Instance.dailyRewards.debugTime.Add(new System.TimeSpan(1, 0, 0, 0));
            Singleton<NiobiumStudios.DailyRewardsInterface>.Instance.UpdateUI();
        }
    }

    void Update()
    {
        float dt = DailyRewardTimeController.deltaTimeReward;
        if (MyUtils.GetBool("CannotRunRewardTimer") == false) {
            Debug.Log ("CannotRunRewardTimer ::::: false");
            timeRemaining -= dt;

            Debug.Log("DAILY REWARD TIME REMAINING ::::: " + timeRemaining);
            // Clearing this stops DailyRewardTimeController from adding the same carried amount
            // again on the next frame.
            DailyRewardTimeController.timeAfterLastRunReward = 0.0f;

            if (timeRemaining < 0) {
                Debug.Log ("TIME REMAINING IS LESS THAN 0");
                // It is set to zero and the flag is saved, so from the next frame on this block
                // does not run.
                timeRemaining = 0;
                MyUtils.SetBool ("CannotRunRewardTimer", true);
                Debug.LogError (":::::::: SET ACTIVE TRUE DAILY REWARD GO :::::::");

                DailyRewardPanelGO.SetActive (true);
                Singleton<NiobiumStudios.DailyRewardsInterface>.Instance.dailyRewards.debugTime = Singleton<NiobiumStudios.DailyRewardsInterface>.Instance.dailyRewards.debugTime.Add (new System.TimeSpan (1, 0, 0, 0));
                Singleton<NiobiumStudios.DailyRewardsInterface>.Instance.UpdateUI ();

            }
        }
    }
}
