/*
 * Holds shared static game values that other code reads and writes: string keys, asset category
 * and type names, config file names, integer tags, and per-level fields with no initial value that
 * are set at runtime. The nested TargetTypeProgressUpdate class names one value of
 * TargetTypeProgressUpdateEnum, which OrderController uses to choose when level progress is
 * reported.
 */
using UnityEngine;

public class MyConstants : MonoBehaviour
{
	/// <summary>
	/// These are plain static fields and not readonly, so any code can overwrite them at runtime.
	/// Every reader then sees the new value.
	/// </summary>
	public static string DIFFICULTY = "";
	public static string HEARTS = "TotalHearts";

	//Asset Path Constants
	public static string CATEGORY_DONUT = "Donut";
	public static string CATEGORY_STEAK = "Steak";
	public static string CATEGORY_BURGER = "Burger";
	public static string CATEGORY_BREAKFAST = "Breakfast";
	public static string CATEGORY_CHRISTMAS= "Christmas";
	public static string ASSET_LOADING_SCREEN = "";
	public static string configFileName = "SteakStoreConfig.dat";
	/// <summary>
	/// configFileName and configFilename differ only in the case of one letter. C# treats them as
	/// two separate fields with different file names, so pick the exact spelling.
	/// </summary>
	public static string configFilename = "StoreConfig.dat";
	
	//Asset Extension Constants
	public static string TYPE_DONUT = "Donut";
	public static string TYPE_STEAK = "Steak";
	public static string WINNINGS_WITH_BURN_PRROFER ="WINNINGS_WITH_BURN_PRROFER";
	//LevelController Constants
	public static int sideOrderTag = 0;
	/// <summary>
	/// IceCreamTag and extraSideOrderTag both hold 1, so comparing a tag value alone cannot tell
	/// the two apart.
	/// </summary>
	public static int IceCreamTag = 1;
	public static int extraSideOrderTag =  1;

	/// <summary>
	/// The level fields below have no initializer. They hold their defaults (null, 0 or false)
	/// until some other code assigns them for the current level.
	/// </summary>
	public static string CATEGORY;
	public static int LEVEL_NO; 
	public static int SUB_LEVEL_NO;
	public static int TARGET_TYPE;
	public static int GOAL;
	public static int COUNT_DOWN;
	public static string IS_CUSTOMER_OR_TIMER;
	public static bool IS_EXTRA_SHIFT;
	public static int TargetTypeEnum;
	/// <summary>
	/// OrderController compares this value with TargetTypeProgressUpdate.OnComboCompletion (3). If
	/// it matches, progress is reported once per fully served customer; otherwise it is reported
	/// once per served order item.
	/// </summary>
	public static int TargetTypeProgressUpdateEnum;
	public static int TargetTypeConstraintsEnum;
	public static int TargetTypeTimerEnum;
	public static string CUSTOMER_TYPE = "customer";
	public static string TIMER_TYPE = "timer";
	
	/// <summary>
	/// Unlike most strings above, these are readonly, so the keys cannot be reassigned after the
	/// class is initialized.
	/// </summary>
	public static readonly string KEY_SOUND = "keysound";
	public static readonly string SFX_KEY_SOUND = "SfxKeySound";
	public static readonly string RATE_APP_URL = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
	public static readonly string MORE_APP_URL = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
	public static readonly string PRIVACY_URL = "http://studio.example/privacy.html";
	
	public static readonly string CUPCAKE_ONLYONCE = "CUPCAKE_ONLYONCE";
	public static readonly string CUPCAKE_LAST_TIMER_OPEN = "CupCakeLastTimerOpen";
	public static readonly string CUPCAKE_IS_TIMER_STARTED = "CupCakeTimerStarted";
	
	public static readonly string EVENT_LAST_TIMER_OPEN = "EventLastTimerOpen";
	public static readonly string EVENT_IS_TIMER_STARTED = "EventTimerStarted";
	
	public static readonly string BONUS_LEVEL_LAST_TIMER_OPEN = "BonusLevelLastTimerOpen";
	public static readonly string BONUS_LEVEL_IS_TIMER_STARTED = "BonusLevelTimerStarted";
	
	public static readonly string HEART_LAST_TIMER_OPEN = "HeartLastTimerOpen";
	public static readonly string HEART_IS_TIMER_STARTED = "HeartTimerStarted";
	
	public static readonly string STARTER_LAST_TIMER_OPEN = "StarterLastTimerOpen";
	public static readonly string STARTER_IS_TIMER_STARTED = "StarterTimerStarted";
	
	public static readonly string IS_INFINITE_LIVES_ACTIVE = "IsInfiniteLivesActive";
	
	public static readonly string SOUNDS_VOLUME ="SoundsVolume";
	public static readonly string MUSIC_VOLUME ="MusicVolume";

	/// <summary>
	/// Values of TargetTypeProgressUpdateEnum: OnComboCompletion reports progress once per fully
	/// served customer.
	/// </summary>
	public static class TargetTypeProgressUpdate
	{
		public const int OnComboCompletion = 3;
	}
}
