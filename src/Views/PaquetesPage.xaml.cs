/*
 * Loads the packages page's layout from its XAML through InitializeComponent; nothing else runs
 * here.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class PaquetesPage : ContentPage
    {
        public PaquetesPage()
        {
            InitializeComponent();
        }
    }
}
