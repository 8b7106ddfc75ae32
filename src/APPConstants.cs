/*
 * Holds the shared settings for bundle downloads. These are the server base URLs, the names of the
 * manifest, hash and version files, and the messages shown to players. The fields are static but
 * not readonly, so any code can reassign them.
 */
using UnityEngine;

public static class APPCONSTANTS
{
	/// <summary>
	/// A bundle name is appended to this base URL to form its download address.
	/// </summary>
	public static string SERVER_URL = "http://gamecdn.example/unity.assets.bundle/kitchenStationChef/";

	public static string CHRISTMAS_SERVER_URL = "http://gamecdn.example/unity.assets.bundle/kitchenStationChef/ChristmasEvent/";

	public static string AS_BUNDLE_STRING = "AssetBundles";

	/// <summary>
	/// Has a bundle KEY appended to it to form the PlayerPrefs key under which that bundle's last
	/// downloaded hash is stored.
	/// </summary>
	public static string AS_BUNDLE_HASH = "AssetBundleHash";

	public static string AS_BUNDLE_MANIFEST_STRING = "AssetBundleManifest";

	/// <summary>
	/// Fallback passed to PlayerPrefs.GetString; a match with it means no hash was saved for that
	/// KEY.
	/// </summary>
	public static string AS_BUNDLE_HASH_DEF_VAL = string.Empty;

	public static string AS_BUNDLE_VERSION_FILE_NAME = "Version.txt";

	public static string AS_BUNDLE_VERSION_FILE_NAME_JSON = "MyGpVersions.json";

	public static string NO_INTERNET_CONNECTION_MSG = "UNABLE TO CONNECT TO INTERNET. CHECK YOUR INTERNET FOR DOWNLOADING GAME ASSETS.";

	public static string DOWNLOADING_GAME_ASSETS_MSG = "DOWNLOADING GAME ASSETS.";

	public static string NOT_COMPATIBLE_ASSET_BUNDLE_AVAILABLE = "YOU HAVE TO UPDATE YOUR ASSETS, PLEASE UPDATE IT.";

	public static string OUTDATED_APP_VERSION_MSG = "YOU ARE PLAYING THE OUTDATED APP VERSION, PLEASE GO TO PLAYSTORE TO ENJOY NEW FEATURES.";

	public static string DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE = "A NEW VERSION IS AVAILABLE, DOWNLOADING...";

	public static bool IS_LOG_ENABLED = true;
}
