/*
 * Loads the payment page's layout from its XAML through InitializeComponent; the code adds nothing
 * else.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class PagoEnLineaPage : ContentPage
    {
        public PagoEnLineaPage()
        {
            InitializeComponent();
        }
    }
}
