/*
 * Runs a saved real-time countdown that gates a bonus level building. Start checks whether the
 * player has reached the unlock level and, when needed, starts a four-hour countdown through
 * ChestClick. ChestClick stores the start ticks, a started flag and the duration in PlayerPrefs,
 * so the countdown survives restarts. Update redraws the remaining time each frame until
 * IsTimerReady sees it has run out; IsTimerReady then marks the timer finished, enables the
 * building button and hides the timer display.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BonusLevelTimerScript : MonoBehaviour {

    /// <summary>
    /// Countdown length in milliseconds; it is also saved under "TimerValue", which Update and
    /// IsTimerReady read instead of this field.
    /// </summary>
    private float msToWait;
    private Text timerText;
    private Button timerButton;
    /// <summary>
    /// Start of the running countdown in DateTime ticks (100 ns units), restored from KEY_1 in
    /// Start.
    /// </summary>
    private ulong lastChestOpen;
    private bool canRunTimer;
    public Button buildingBtn;
    public GameObject playLevelPopUp;
    /// <summary>
    /// PlayerPrefs key of the started flag, read and written through MyUtils.
    /// </summary>
    string KEY_2;
    /// <summary>
    /// PlayerPrefs key holding the start ticks as a decimal string.
    /// </summary>
    string KEY_1;
    public int BonusLevelUnlockLevel;
    void Start()
    {
        // Arriving back from gameplay, or after a failed or completed level, clears the finished
        // flag and saves it; Update sets it again while the countdown has run out.
        if(SelectionManager.isLandFromGp == "Gp" || SelectionManager.isLevelFailed == "failed" || SelectionManager.isLevelFailed == "completed")
        {
            buildingBtn.interactable = false;
            CurrencyController.Instance.IsBonusLevelTimerFinished = false;
            CurrencyController.Instance.SaveCurrency();
            GetComponent<Image>().enabled = true;
        }
        timerButton = GetComponent<Button>();
        KEY_1 = MyConstants.BONUS_LEVEL_IS_TIMER_STARTED;
        KEY_2 = MyConstants.BONUS_LEVEL_LAST_TIMER_OPEN;
        Debug.Log("Current Level ::: " + CurrencyController.Instance.CurrentLevel);
        // Below the unlock level the timer and building stay hidden and disabled, and no countdown
        // starts.
        if (CurrencyController.Instance.CurrentLevel < BonusLevelUnlockLevel)
        {
            GetComponent<Image>().enabled = false;
            GetComponentInChildren<Text>().text = string.Empty;
            buildingBtn.interactable = false;
        }
        else if (CurrencyController.Instance.CurrentLevel >= BonusLevelUnlockLevel)
        {
            Debug.Log("HERE ENABLING IMAGE");
            GetComponent<Image>().enabled = true;
            if (!MyUtils.GetBool(KEY_2) || SelectionManager.isLevelFailed == "completed")
            {
                // The countdown starts once, when the building opens, and again after a bonus
                // level has been played ("completed"), as the cupcake timer does on collecting.
                SelectionManager.isLevelFailed = "empty";
                ChestClick(MyConstants.BONUS_LEVEL_IS_TIMER_STARTED, MyConstants.BONUS_LEVEL_LAST_TIMER_OPEN, 4f);
            }
        }
        Debug.Log("KEY_2 " + KEY_2);
        if (PlayerPrefs.HasKey(KEY_2))
        {
            Debug.Log("Key 2 Exist");
        }
        // Reloads the start ticks after any ChestClick above, so a countdown begun in an earlier
        // session keeps its original start time.
        if (PlayerPrefs.HasKey(KEY_1))
        {
            lastChestOpen = UInt64.Parse(PlayerPrefs.GetString(KEY_1));
        }
        timerText = GetComponentInChildren<Text>();

    }

    private void Update()
    {
        // Nothing is drawn or checked until a countdown has been started.
        if (MyUtils.GetBool(KEY_2))
        {
            if (IsTimerReady())
            {
                return;
            }

            ulong diff = ((ulong)DateTime.Now.Ticks - lastChestOpen);
            ulong m = diff / System.TimeSpan.TicksPerMillisecond;
            float secondsLeft = (PlayerPrefs.GetFloat("TimerValue") - m) / 1000.0f;
            string result = string.Empty;
            // Example: with 14,400,000 ms to wait and 1,000,000 ms elapsed, secondsLeft is 13,400.
            // That gives 3 hours; 13,400 − 10,800 = 2,600 seconds remain, which is 43 minutes and
            // 20 seconds, so the display reads "3h 43m 20s".
            result += (int)secondsLeft / 3600 + "h ";
            secondsLeft -= (int)(secondsLeft / 3600) * 3600;
            result += ((int)secondsLeft / 60).ToString("00") + "m ";
            result += ((int)(secondsLeft % 60)).ToString("00") + "s";

            timerText.text = result;
        }
    }

    public void ChestClick(string TIMER_KEY, string IS_TIMER_STARTED_KEY, float time)
    {

        lastChestOpen = (ulong)DateTime.Now.Ticks;
        KEY_1 = TIMER_KEY;
        KEY_2 = IS_TIMER_STARTED_KEY;
        // The ticks and the flag both go to PlayerPrefs so that Start can restore them in a later
        // session.
        PlayerPrefs.SetString(KEY_1, DateTime.Now.Ticks.ToString());
        MyUtils.SetBool(KEY_2, true);
        Debug.Log("KEY_2 :::: " + KEY_2);
        if (PlayerPrefs.HasKey(KEY_2))
        {
            Debug.Log("Key 2 Created ::::");
        }
        msToWait = ConvertToMilliSecond(time);
        PlayerPrefs.SetFloat("TimerValue", msToWait);
        Debug.Log("MS TIME :::: " + msToWait);
    }

    private float ConvertToMilliSecond(float time)
    {
        // For the 4 hours passed by Start: 4 × 60 × 60 × 1000 = 14,400,000 ms.
        float result = (time * 60 * 60 * 1000);
        return result;
    }

    private bool IsTimerReady()
    {
        // Same elapsed-time arithmetic as Update. It runs on every Update call while the started
        // flag is set, so once the countdown has expired this branch repeats each frame.
        ulong diff = ((ulong)DateTime.Now.Ticks - lastChestOpen);
        ulong m = diff / System.TimeSpan.TicksPerMillisecond;
        float secondsLeft = (PlayerPrefs.GetFloat("TimerValue") - m) / 1000.0f;
        if (secondsLeft < 0)
        {
            CurrencyController.Instance.IsBonusLevelTimerFinished = true;
            // The finished state is saved; Start restarts the countdown only after a bonus level
            // has been played.
            CurrencyController.Instance.SaveCurrency();
            if (CurrencyController.Instance.IsBonusLevelTimerFinished)
            {
                // The building becomes usable, and the timer image and text are cleared.
                buildingBtn.interactable = true;
                GetComponent<Image>().enabled = false;
                GetComponentInChildren<Text>().text = string.Empty;
            }
            return true;
        }
        return false;
    }

    public void BonusLevelBuildingClicked()
    {
        // With no hearts left the click does nothing.
        if (PlayerPrefs.GetInt(MyConstants.HEARTS) > 0)
        {
            // Sets the shared level settings to a timed level of target type 15 and marks the run
            // as a bonus level before the play popup is shown.
            MyConstants.TargetTypeEnum =15;
            MyConstants.TargetTypeProgressUpdateEnum = TargetTypeProgressUpdate.AddProgressFromTargetCollected;
            MyConstants.TargetTypeConstraintsEnum = LevelGenerator.TargetTypeConstraintsEnum.LevelType_InTimeLevel;
            MyConstants.TargetTypeTimerEnum = LevelGenerator.TargetTypeTimer.TargetType_InTimeLevel;
            BonusLevelController.Instance.isBonusLevel = true;
            SelectionManager.Instance.levelNoText.GetComponent<CurvedText>().text = "Bonus Level";
            SelectionManager.Instance.SetPopupUI();
            PopupAnimation.Instance.PopUpMoveIn(playLevelPopUp);
        }
    }
}
