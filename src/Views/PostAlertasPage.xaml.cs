/*
 * Loads this page's layout from its XAML through InitializeComponent; the code-behind adds no
 * behavior.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class PostAlertasPage : ContentPage
    {
        public PostAlertasPage()
        {
            InitializeComponent();
        }
    }
}
