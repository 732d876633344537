/*
 * Resource dictionary whose contents are declared in its companion XAML file.
 */
using Xamarin.Forms;

namespace lanvaNix.Themes.RalreRia
{
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            // Fills this dictionary from that XAML.
            InitializeComponent();
        }
    }
}
