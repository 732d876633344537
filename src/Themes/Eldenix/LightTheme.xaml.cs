/*
 * Resource dictionary whose entries are declared in its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Themes.Eldenix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Loads those XAML-declared entries into this dictionary.
            InitializeComponent();
        }
    }
}
