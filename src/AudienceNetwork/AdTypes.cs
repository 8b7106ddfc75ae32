/*
 * Banner position and size options, native ad kinds, a settings bridge interface and the callback
 * delegate types for banner views, interstitial, native and rewarded video ads. Each of these four
 * ad kinds has four delegates: the public ones take nothing or an error string, and the internal
 * ones add a leading int uniqueId.
 */
namespace AudienceNetwork
{
    public enum AdPosition
    {
        /// <summary>
        /// CUSTOM is 0, so it is the value of an AdPosition that was never assigned.
        /// </summary>
        CUSTOM = 0,
        TOP = 1,
        BOTTOM = 2,
    }

    public enum AdSize
    {
        BANNER_HEIGHT_50 = 0,
        BANNER_HEIGHT_90 = 1,
        RECTANGLE_HEIGHT_250 = 2,
    }

    internal enum NativeAdType
    {
        NativeAd = 0,
        NativeBannerAd = 1,
    }

    /// <summary>
    /// Implementers take test device IDs and a URL prefix; the interface is internal to this
    /// assembly.
    /// </summary>
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }

    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
}
