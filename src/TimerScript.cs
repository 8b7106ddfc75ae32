/*
 * Runs a countdown kept in PlayerPrefs. ChestClick records the start time in ticks under one key,
 * sets a started flag under another and saves the duration in milliseconds under TimerValue. Start
 * reloads the start time, so the countdown carries over a restart. While the flag is set, Update
 * calls IsTimerReady each frame: once time is up, that method marks the cupcake picked, saves
 * currency and swaps this button's image for the glow and collect objects; until then Update shows
 * the time left.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
	private float msToWait;
	private Text timerText;
    private Button timerButton;

	/// <summary>
	/// Start time in DateTime ticks; 10,000 ticks make one millisecond.
	/// </summary>
	private ulong lastChestOpen;

	bool canRunTimer;

	private string KEY_2 ;
	private string KEY_1;

	public GameObject bakeryBackGlow;
	public GameObject CollectCupCakeGO;
	// Use this for initialization
	void Start ()
	{
        

		timerButton = GetComponent<Button>();
		// The cupcake keys from MyConstants are used at first; ChestClick replaces them with the
		// keys it is given.
		KEY_1 = MyConstants.CUPCAKE_LAST_TIMER_OPEN;
		KEY_2 = MyConstants.CUPCAKE_IS_TIMER_STARTED;
		Debug.Log("KEY_2 " + KEY_2);
		if(PlayerPrefs.HasKey(KEY_2))
		{
			Debug.Log("Key 2 Exist");
		}
		if(PlayerPrefs.HasKey(KEY_1))
		{
			lastChestOpen=ulong.Parse(PlayerPrefs.GetString(KEY_1));
		}

		timerText = GetComponentInChildren<Text>();
	}
	

	// Update is called once per frame
	void Update ()
	{

		if(MyUtils.GetBool(KEY_2))

		{
            if (IsTimerReady())
            {

                return;
            }
			ulong diff = ((ulong)DateTime.Now.Ticks) - lastChestOpen;
			ulong m = diff / TimeSpan.TicksPerMillisecond;
			float secondsLeft = (PlayerPrefs.GetFloat("TimerValue") - (float)m) / 1000.0f;

			string r = "";
			// For example, 3725.4 seconds shows as "1h 02m 05s"; each part is truncated to whole
			// numbers.
			r += ((int)secondsLeft / 3600).ToString() + "h ";
			secondsLeft -= ((int)secondsLeft / 3600) * 3600;
			r += ((int)secondsLeft / 60).ToString("00") + "m ";
			// The fraction is cut off, so 59.6 s shows as "59", not "60".
			r += ((int)secondsLeft % 60).ToString("00") + "s";
		

			timerText.text = r;
		}
	}


	// ============ START TIMER
	public void ChestClick(string TIMER_KEY,string IS_TIMER_STARTED_KEY,float time)
	{
		lastChestOpen = ((ulong)DateTime.Now.Ticks);
		KEY_1=TIMER_KEY;
		KEY_2=IS_TIMER_STARTED_KEY;

		PlayerPrefs.SetString(KEY_1, DateTime.Now.Ticks.ToString());
		MyUtils.SetBool(KEY_2,true);
		Debug.Log("KEY_2 :::: " + KEY_2);
		if(PlayerPrefs.HasKey(KEY_2))
		{
			Debug.Log("Key 2 Created ::::");
		}
		msToWait=ConvertToMilliSecond(time);
		// TimerValue is one fixed key, unlike the start and flag keys passed in.
		PlayerPrefs.SetFloat("TimerValue",msToWait);
		Debug.Log("MS TIME :::: " + msToWait);
	}

	float ConvertToMilliSecond(float time)
	{
		// The input is in hours: 2 becomes 2*60*60*1000 = 7,200,000 ms.
		float convertedValue = time*60f*60f*1000f;
		return convertedValue;
	}

	 bool IsTimerReady()
	{
		ulong diff = ((ulong)DateTime.Now.Ticks) - lastChestOpen;
		ulong m = diff / TimeSpan.TicksPerMillisecond;
		
		float secondsLeft = (PlayerPrefs.GetFloat("TimerValue") - (float)m) / 1000.0f;
		
        // Runs on every frame after time is up while the flag stays set, saving currency each
        // time.
        if(secondsLeft<0)
        {
            CurrencyController.Instance.IsCupCakePicked=true;
            CurrencyController.Instance.SaveCurrency();
            if(CurrencyController.Instance.IsCupCakePicked)
            {
                GetComponent<Image>().enabled=false;
                GetComponentInChildren<Text>().text=string.Empty;
                bakeryBackGlow.SetActive(true);
                CollectCupCakeGO.SetActive(true);
            }

            return true;
        }
        return false;
        
	}
}
