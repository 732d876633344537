/*
 * Loads the services page's layout from its XAML through InitializeComponent; the code adds
 * nothing more.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class ServiciosPage : ContentPage
    {
        public ServiciosPage()
        {
            InitializeComponent();
        }
    }
}
