using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down a wall-clock offer timer whose start time is saved as DateTime ticks in PlayerPrefs,
/// so it keeps running while the app is closed.
/// </summary>
public class StarterPackTimerScript : MonoBehaviour
{
    float msToWait;
    private Text timerText;
    private Button timerButton;
    private ulong lastChestOpen;
    private bool canRunTimer;

    string KEY_2;
    string KEY_1;
    public GameObject StarterPackBtnGO;

    void Start()
    {
        timerButton = GetComponent<Button>();

        //Checks if chest has been opened already, if it has, update the timer with the proper time remaining. 
        KEY_1 = MyConstants.STARTER_LAST_TIMER_OPEN;
        KEY_2 = MyConstants.STARTER_IS_TIMER_STARTED;

        Debug.Log("KEY_2 " + KEY_2);

        if (PlayerPrefs.HasKey(KEY_2))
        {
            Debug.Log("Key 2 Exist");
        }
        if (PlayerPrefs.HasKey(KEY_1))
        {
            // Restoring the saved start tick lets the countdown carry on after a restart.
            lastChestOpen = ulong.Parse(PlayerPrefs.GetString(KEY_1));
        }

        timerText = GetComponentInChildren<Text>();
        Debug.Log("TIMER TEXT :::: " + timerText.text);

    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is drawn until ChestClick has set the started flag.
        if (MyUtils.GetBool(KEY_2) == true)
        {            
            if (!IsTimerReady())
            {
                // The difference is taken in ticks, where 10,000 ticks make one millisecond.
                ulong diff = ((ulong)DateTime.Now.Ticks) - lastChestOpen;
                ulong m = diff / TimeSpan.TicksPerMillisecond;
                float secondsLeft = (PlayerPrefs.GetFloat("TimerValueStarter") - (float)m) / 1000.0f;

                string result = string.Empty;
                // Example: secondsLeft = 3725 s gives "1h 02m 05s".
                result = result + ((int)secondsLeft / 3600).ToString() + "h ";
                secondsLeft -= ((int)secondsLeft / 3600 * 3600);

                result = result + ((int)secondsLeft / 60).ToString("00") + "m ";

                // The fraction is cut off, so 59.6 s left shows 59s, not 60s.
                result = result + ((int)secondsLeft % 60).ToString("00") + "s";

                timerText.text = result;

            }
            else
            {
                return;
            }
        }        
    }

    public void ChestClick(string TIMER_KEY, string IS_TIMER_STARTED_KEY, float time)
    {
        //once the chest is opended, set the last open to now, you can figure out timer with this;)
        lastChestOpen = (ulong)DateTime.Now.Ticks;

        KEY_1 = TIMER_KEY;
        KEY_2 = IS_TIMER_STARTED_KEY;

        // The tick count is stored as a string because PlayerPrefs has no 64-bit integer type.
        PlayerPrefs.SetString(KEY_1, DateTime.Now.Ticks.ToString());
        MyUtils.SetBool(KEY_2, true);

        Debug.Log("KEY_2 :::: " + KEY_2 + ":::::: IS TRUE :::::" + MyUtils.GetBool(KEY_2));

        if (PlayerPrefs.HasKey(KEY_2))
        {
            Debug.Log("Key 2 Created ::::");
        }


        msToWait = ConvertToMilliSecond(time);//Make sure this is set in miliseconds;

        // Duration is saved under a fixed key, so every caller shares the same starter timer
        // length.
        PlayerPrefs.SetFloat("TimerValueStarter", msToWait);
        Debug.Log("MS TIME :::: " + msToWait);

    }
    private float ConvertToMilliSecond(float time)
    {
        // Converts hours to ms; for example 72 → 259,200,000.
        float disableTime = time * 60 * 60 * 1000;
        return disableTime;
    }

    //Called to check if the timerfinished, when app starts or during
    private bool IsTimerReady()
    {

        ulong diff = ((ulong)DateTime.Now.Ticks) - lastChestOpen;
        ulong m = diff / TimeSpan.TicksPerMillisecond;
        float secondsLeft = (PlayerPrefs.GetFloat("TimerValueStarter") - (float)m) / 1000.0f;

        // Once the timer expires, the button is hidden; Update stops drawing after that.
        if (secondsLeft < 0)
        {
            
            GetComponent<Image>().enabled = false;
            GetComponentInChildren<Text>().text = string.Empty;
            StarterPackBtnGO.SetActive(false);
            return true;
        }

        return false;
    }
}
