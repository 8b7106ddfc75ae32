/*
 * Static helpers that turn a count of seconds into display text.
 */
using UnityEngine;

public class Numbers : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Outputs are unpadded and show only the two largest units: 90061 gives "1D1H", 3660 gives
	/// "1:1", 3600 gives "1:", 125 gives "2:5" and 5 gives "00:5".
	/// </summary>
	public static string SecToString2(int sec)
	{
		int s = sec;

		int day =   s / (60*60*24);
		if (day > 0)
		{
			s -= day * 60*60*24;
		}

		int hour =  s / (60*60);
		if(hour > 0)
		{
			s -= hour * 60*60;
		}

		int min =   s / 60;
		if(min > 0)
		{
			s-= min * 60;
		}

		int sec1 =  s;

		if(day > 0)
		{
			return day.ToString() + "D" + (hour != 0 ? hour.ToString() + "H" : string.Empty);
		}
		if(hour > 0)
		{
			return hour.ToString() + ":" + (min != 0 ? min.ToString() : string.Empty);
		}
		if(min > 0)
		{
			return min.ToString() + ":" + (sec1 != 0 ? sec1.ToString() : string.Empty);
		}
		return "00:" + sec1.ToString();
	}

	/// <summary>
	/// Uses TimeSpan.Minutes, so whole hours are dropped: 3725 gives "02:05".
	/// </summary>
	public static string SecToString(int sec)
	{
		System.TimeSpan t = System.TimeSpan.FromSeconds( sec );
		string answer = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		return answer;
	}

	/// <summary>
	/// Gives the same output as SecToString, for example 3725 gives "02:05".
	/// </summary>
	public static string HoursToString(int sec)
	{
		System.TimeSpan t = System.TimeSpan.FromSeconds( sec );
		string answer = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		return answer;
	}

	/// <summary>
	/// 90061 gives "01:01:01:01"; days are not wrapped, so 100 days prints three digits.
	/// </summary>
	public static string FormatTime(long t)
	{
		int second  = (int) (t % 60);
		int minutes = (int) ((t / 60) % 60);
		int hour    = (int) ((t / 3600) % 24);
		int day     = (int) (t / 86400);
		string answer  = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", day,hour, minutes, second);
		return answer;
	}
}
