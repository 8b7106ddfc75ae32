/*
 * Runs a cooldown button. The start time is saved in PlayerPrefs as DateTime.Now ticks, and the
 * button stays non-interactable until msToWait milliseconds have passed. While the button is
 * locked, Update shows the remaining time as hours, minutes and seconds. Once the time has passed,
 * it writes "Ready!" and unlocks the button; ChestClick starts a new cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HeartTimer : MonoBehaviour
{
    public Text timerText;
    private Button timerButton;
    private ulong lastChestOpen;
    /// <summary>
    /// Milliseconds, so 5000 is a five-second wait.
    /// </summary>
    public float msToWait = 5000;

    private string KEY = "LastTimerOpen";
    // Use this for initialization
    void Start ()
    {
        timerButton = GetComponent<Button>();
        if (PlayerPrefs.HasKey(KEY))
        {
            // ulong.Parse throws if the stored string is not a number.
            lastChestOpen = ulong.Parse(PlayerPrefs.GetString(KEY));
        }
        // Without a saved key, lastChestOpen is still 0, so the check passes; the block below then
        // starts a fresh countdown anyway. IsTimerReady also writes "Ready!" into the text as a
        // side effect.
        if (!IsTimerReady())
        {
            timerButton.interactable = false;
        }
        // The countdown starts on the first Start only; later starts keep the saved time.
        if (!PlayerPrefs.HasKey(KEY))
        {
            ChestClick();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!timerButton.IsInteractable())
        {
            if (IsTimerReady())
            {
                timerButton.interactable = true;
                return;
            }
            ulong diff = ((ulong)DateTime.Now.Ticks) - lastChestOpen;
            ulong m = diff / TimeSpan.TicksPerMillisecond;
            // With msToWait 5000 and 1200 ms elapsed, secondsLeft is 3.8. The seconds part is 3.8
            // formatted as "00", which rounds to "04", so the text reads "0h 00m 04s".
            float secondsLeft = (msToWait - (float)m) / 1000.0f;

            string timer = "";

            //hours
            timer += ((int)secondsLeft / 3600).ToString() + "h ";
            // Removes whole hours so the minutes are taken from the remainder: 3725 s gives 1h,
            // leaving 125 s, which shows as 02m 05s.
            secondsLeft -= ((int)secondsLeft / 3600) * 3600;
            //minutes
            timer += ((int)secondsLeft / 60).ToString("00") + "m ";
            //seconds
            timer += (secondsLeft % 60).ToString("00") + "s";

            timerText.text = timer;
        }
    }

    public void ChestClick()
    {
        lastChestOpen = (ulong)DateTime.Now.Ticks;
        // The same tick value Start parses on later runs; it is read from the clock a second time
        // here.
        PlayerPrefs.SetString(KEY, DateTime.Now.Ticks.ToString());
        timerButton.interactable = false;
    }

    /// <summary>
    /// True once the elapsed milliseconds exceed msToWait; on success it also sets the text to
    /// "Ready!".
    /// </summary>
    bool IsTimerReady()
    {
        ulong diff = ((ulong)DateTime.Now.Ticks) - lastChestOpen;
        ulong m = diff / TimeSpan.TicksPerMillisecond;
        float secondsLeft = (msToWait - (float)m) / 1000.0f;
        if (secondsLeft < 0)
        {
            timerText.text = "Ready!";
            return true;
        }
        return false;
    }
}
