/*
 * Enumerations for an ad's position on screen, a user's gender, and native ad template types.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition 
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public enum NativeAdType
    {
        CustomTemplate
    }
}
