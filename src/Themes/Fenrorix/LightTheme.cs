/*
 * Provides a resource dictionary filled from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.Fenrorix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Without this call, the XAML-declared entries are never added.
            InitializeComponent();
        }
    }
}
