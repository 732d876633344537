/*
 * Code-behind for a resource dictionary whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.Zendetra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
    {

        public LightTheme()
        {
            // Fills this dictionary with the resources declared in its XAML.
            InitializeComponent();
        }
    }
}
