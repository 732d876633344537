/*
 * Resource dictionary filled from its XAML, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.MelraVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            // Adds the markup's resources to this dictionary when it is created.
            InitializeComponent();
        }
    }
}
