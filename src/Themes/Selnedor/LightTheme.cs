/*
 * Builds the Selnedor light theme on top of the MelraVik light theme: the base constructor runs
 * first, so these seven assignments replace its values and every other key keeps its MelraVik
 * value.
 */
using Xamarin.Forms;
using lanvaNix.Themes;
using lanvaNix.Themes.MelraVik;

namespace lanvaNix.Themes.Selnedor
{
    public class LightTheme : MelraVik.LightTheme
    {
        public LightTheme()
        {
            this["PrimaryColor"] = Color.FromHex("#E56325");
            this["AccentColor"] = Color.FromHex("#0D639F");
            // Unlike the dark theme, the panel here uses the accent colour.
            this["PanelColor"] = Color.FromHex("#0D639F");
            this["MainTextColor"] = Color.FromHex("#1F1F25");
            this["MenuSelectedColor"] = Color.FromHex("#1F1F25");
            this["TabBarBackgroundColor"] = Color.FromHex("#E56325");
            this["NavBarBackgroundColor"] = Color.FromHex("#E56325");
        }
    }
}
