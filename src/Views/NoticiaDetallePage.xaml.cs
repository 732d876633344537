/*
 * Xamarin.Forms page whose UI is defined entirely by its XAML.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class NoticiaDetallePage : ContentPage
    {
        public NoticiaDetallePage()
        {
            // Builds the XAML-declared controls for this page.
            InitializeComponent();
        }
    }
}
