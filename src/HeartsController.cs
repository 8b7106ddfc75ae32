/*
 * Refills hearts one at a time while the HEARTS count in PlayerPrefs is below 5. Each frame it
 * counts timeRemaining down by TimeController.deltaTime. When the timer passes zero, it shows the
 * next heart object, reloads the timer from that heart's HeartItem, increments and saves the
 * count, and shows the countdown or "00:00".
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartsController : Singleton<HeartsController>
{
    public GameObject[] hearts;
    int temp = 0;

    public Text timeText;
    public bool heartPackFull = false;

    public float HeartsTimeLeft;
    public float timeRemaining;
    

    // Update is called once per frame
    void Update()
    {

        float deltaTime = TimeController.deltaTime;

        // 5 is the cap; hearts is indexed by the current count, so it needs at least five entries.
        if (PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
        {
            // Keeps the post-tick value so a negative overshoot can be carried into the next
            // heart's timer.
            float tempTime = timeRemaining - deltaTime;
            timeRemaining -= deltaTime;
            TimeController.timeAfterLastRun = 0;
            if (timeRemaining < 0)
            {
                Debug.Log("PlayerPrefs.GetInt(MyConstants.HEARTS) ----->>>>>>" + PlayerPrefs.GetInt(MyConstants.HEARTS));
                Debug.Log("------heart Name >>>>>>" + hearts[PlayerPrefs.GetInt(MyConstants.HEARTS)].transform.parent.name);
                hearts[PlayerPrefs.GetInt(MyConstants.HEARTS)].SetActive(true);
                // The next heart's wait comes from heartInfo[0].totalTime on the parent of the
                // heart just shown.
                timeRemaining = hearts[PlayerPrefs.GetInt(MyConstants.HEARTS)].transform.parent.GetComponent<HeartItem>().heartInfo[0].totalTime;
                PlayerPrefs.SetInt(MyConstants.HEARTS, PlayerPrefs.GetInt(MyConstants.HEARTS) + 1);
                if (PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
                {
                    // Adds the negative overshoot: with 0.3 s left and a 0.5 s frame, tempTime is
                    // -0.2, so a 600 s refill becomes 599.8.
                    timeRemaining -= -tempTime;
                }
                CurrencyController.Instance.SaveHearts(false);
            }
            
            // CeilToInt shows 0.2 s as 00:01. SecToString prints only minutes and seconds.
            timeText.text = PlayerPrefs.GetInt(MyConstants.HEARTS) < 5 ? Numbers.SecToString(Mathf.CeilToInt(timeRemaining)) : "00:00";

        }
        else
        {
            timeText.text = "00:00";
            // While hearts are full, the timer is held at 3600, so the first refill after spending
            // a heart counts down from an hour.
            timeRemaining = 3600f;
        }
        

        // Pressing L removes one heart and saves the currency.
        if (Input.GetKeyDown(KeyCode.L))
        {
            CurrencyController.Instance.Hearts--;
            CurrencyController.Instance.SaveCurrency();
        }
    }
}
