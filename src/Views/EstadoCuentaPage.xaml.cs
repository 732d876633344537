/*
 * Xamarin.Forms page code-behind whose constructor only builds the layout generated from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    public partial class EstadoCuentaPage : ContentPage
    {
        public EstadoCuentaPage()
        {
            InitializeComponent();
        }
    }
}
