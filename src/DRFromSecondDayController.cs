/*
 * Counts a countdown down each frame, using DRTimeController.deltaTime and then clearing
 * DRTimeController.timeAfterLastRun. Each time the countdown runs out, it restarts and calls
 * CurrencyController.Instance.SaveHearts(false). The first time per instance, it also opens
 * DailyRewardsGO and starts ShopManager's daily-reward check. Start hides the panel while time
 * remains and opens it after 2 seconds if the time has already run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NiobiumStudios;

public class DRFromSecondDayController : MonoBehaviour
{
    public GameObject[] hearts;
    int temp;
    public Text timeText;
    public bool heartPackFull;
    #region Timer
    public float HeartsTimeLeft;
    #endregion
    #region DR_Timer
    public float timeRemaining;
    public float totalTime;
    #endregion
    public GameObject DailyRewardsGO;
    public bool isFirst;
    private bool isOneTime;

    void Update()
    {
        float dt = DRTimeController.deltaTime;

        float origTimeRemain = timeRemaining - dt;
        timeRemaining -= dt;
        DRTimeController.timeAfterLastRun = 0.0f;
        if (timeRemaining < 0)
        {
            // The countdown starts again at totalTime, less the overshoot.
            timeRemaining = totalTime;
            // Example: totalTime 86400, timeRemaining 0.5, dt 2: origTimeRemain is -1.5 and the
            // new value is 86398.5.
            timeRemaining -= -origTimeRemain;
            
            Debug.Log("isFIRST: " + isFirst);
            // isFirst allows one opening per instance. Once set, later expiries only save hearts.
            if(!isFirst)
            {
                if(!DailyRewardsGO)
                {
                    Debug.Log("NULLA");
                }
                DailyRewardsGO.SetActive(true);
                ShopManager.Instance.StartCoroutine(ShopManager.Instance.IE_CheckForDailyRewardEnable());
                Debug.Log("Inside DR From Second Day Co Routine");
                isFirst = true;
            }

           
           
            // Runs each time the countdown runs out.
            CurrencyController.Instance.SaveHearts(false);
        }

        // The text is blank only when the overshoot was larger than totalTime. Otherwise the
        // seconds are rounded up first, so 59.2 becomes 60.
        timeText.text = timeRemaining < 0 ? " " : Numbers.HoursToString(Mathf.CeilToInt(timeRemaining));
    }
    void Start()
    {
        StartCoroutine(EnableDailyRewardGO());
    }

    IEnumerator EnableDailyRewardGO()
    {
        if (timeRemaining > 0)
        {
            DailyRewardsGO.SetActive(false);
        }

        yield return new WaitForSeconds(2f);
        // Sets isFirst so Update does not open the panel a second time.
        if (timeRemaining < 0 && !isFirst)
        {
            isFirst = true;
            DailyRewardsGO.SetActive(true);
            ShopManager.Instance.StartCoroutine(ShopManager.Instance.IE_CheckForDailyRewardEnable());
            Debug.LogError("Inside DR From Second Day Co Routine");
        }
    }
}
