/*
 * Native ad kinds, with CustomTemplate, valued 0, as the only member.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
