/*
 * Declares three small enums: notify-module modes, the theme choices that Settings.ThemeOption
 * stores as an int, and the supported tracking carriers.
 */
namespace lanvaNix.Helpers
{
    public enum NotifyModuleMode
    {
        NotEnabled,
        EnabledPickAllowed,
        EnabledWithoutPick
    }

    public enum Theme
    {
        Default,
        Light,
        Dark
    }


    public enum TrackingCarrier
    {
        Dhl,
        Fedex,
        Ups,
        Usps,
        Amazon
    }
}
