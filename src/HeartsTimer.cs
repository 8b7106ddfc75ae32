using UnityEngine;
using UnityEngine.UI;
using System;

public class HeartsTimer : MonoBehaviour
{
    private float msToWait;

    private Text timerText;
    private Button timerButton;
    private ulong lastChestOpen;

    bool canRunTimer;

    private string KEY_2;
    private string KEY_1;

    /// <summary>
    /// KEY_1 holds the saved tick count of the last start and KEY_2 the started flag; both are
    /// replaced by whatever keys ChestClick is given.
    /// </summary>
    void Start()
    {
        timerButton = GetComponent<Button>();

        KEY_1 = MyConstants.HEART_LAST_TIMER_OPEN;
        KEY_2 = MyConstants.HEART_IS_TIMER_STARTED;
        Debug.Log("KEY_2 " + KEY_2);

        if(PlayerPrefs.HasKey(KEY_2))
        {
            Debug.Log("Key 2 Exist");
        }

        // Without a saved start time lastChestOpen stays 0, so the elapsed time counts from tick
        // zero and the timer reads as long expired.
        if (PlayerPrefs.HasKey(KEY_1))
        {
            lastChestOpen = ulong.Parse(PlayerPrefs.GetString(KEY_1));
        }

        timerText = GetComponentInChildren<Text>();
    }

    /// <summary>
    /// Runs each frame only while the started flag is set; IsTimerReady clears it once the wait is
    /// over.
    /// </summary>
    void Update()
    {
        if (MyUtils.GetBool(KEY_2))
        {
            if (IsTimerReady())
            {
                return;
            }
            else
            {
                // Elapsed ticks since the start are turned into milliseconds and subtracted from
                // the stored wait, then converted to seconds.
                ulong ticks = (ulong)DateTime.Now.Ticks - lastChestOpen;

                //elapsed time in milliseconds
                ulong diff = ticks / TimeSpan.TicksPerMillisecond;

                //now we got leftoverTime for chest open in milliseconds
                float leftOverTime = PlayerPrefs.GetFloat("HeartTimerValue") - diff;

                leftOverTime = leftOverTime / 1000;

                string s = string.Empty;

                // Whole hours are dropped, so only mm:ss shows; 5400 s left becomes 1800 s, shown
                // as "30:00".
                leftOverTime -= ((int)leftOverTime / 3600) * 3600;  //strip whole hours (60*60=3600)

                s += ((int)leftOverTime / 60).ToString("00") + ":";

                s += (leftOverTime % 60).ToString("00");
                timerText.text = s;
            }
        }
    }
    

    /// <summary>
    /// Saves the start time as a tick string and the wait length in milliseconds; time is given in
    /// hours.
    /// </summary>
    public void ChestClick(string TIMER_KEY, string IS_TIMER_STARTED_KEY, float time)
    {
        lastChestOpen = (ulong)DateTime.Now.Ticks;
        KEY_1 = TIMER_KEY;
        KEY_2 = IS_TIMER_STARTED_KEY;

        PlayerPrefs.SetString(KEY_1, DateTime.Now.Ticks.ToString());

        MyUtils.SetBool(KEY_2, true);

        Debug.Log("KEY_2 :::: " + KEY_2);
        if (PlayerPrefs.HasKey(KEY_2))
        {
            Debug.Log("Key 2 Created ::::");
        }

        msToWait = ConvertToMilliSecond(time);
        PlayerPrefs.SetFloat("HeartTimerValue", msToWait);
        Debug.Log("MS TIME :::: " + msToWait);
    }

    float ConvertToMilliSecond(float time)
    {
        // Hours to milliseconds: 0.5 hours gives 0.5 * 3,600,000 = 1,800,000 ms.
        float ms = (time * (60f * 60f * 1000f));

        return ms;
    }

    /// <summary>
    /// Has a side effect: once the wait is over it turns on the next heart, adds one to the saved
    /// count, saves currency and clears the started flag, so the heart is added once.
    /// </summary>
    bool IsTimerReady()
    {
        ulong ticks = (ulong)DateTime.Now.Ticks - lastChestOpen;

        //elapsed time in milliseconds
        ulong diff = ticks / TimeSpan.TicksPerMillisecond;

        //now we got leftoverTime for chest open in milliseconds
        float leftOverTime = PlayerPrefs.GetFloat("HeartTimerValue") - diff;

        leftOverTime = leftOverTime / 1000;

        if (leftOverTime < 0)
        {
            // The current heart count is used as the index of the next heart to show, so the count
            // must stay below the length of hearts.
            Singleton<HeartsController>.Instance.hearts[PlayerPrefs.GetInt(MyConstants.HEARTS)].SetActive(true);
            PlayerPrefs.SetInt(MyConstants.HEARTS, PlayerPrefs.GetInt(MyConstants.HEARTS) + 1);
            CurrencyController.Instance.SaveCurrency();
            MyUtils.SetBool(KEY_2, false);
            return true;
        }

        return false;
    }
}
