using Xamarin.Forms;
using lanvaNix.Themes;
using lanvaNix.Themes.MelraVik;

namespace lanvaNix.Themes.Selnedor
{
    /// <summary>
    /// Inherits every MelraVik dark resource and overrides only the primary, accent and panel
    /// colours.
    /// </summary>
    public class DarkTheme : MelraVik.DarkTheme
    {
        public DarkTheme()
        {
            this["PrimaryColor"] = Color.FromHex("#E56325");
            this["AccentColor"] = Color.FromHex("#0D639F");
            this["PanelColor"] = Color.FromHex("#1F1F25");
        }
    }
}
