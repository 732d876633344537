/*
 * Code-behind for a Xamarin.Forms page that only builds its XAML-declared layout.
 */
using lanvaNix.Models;
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class ConsultaHistoricaPage : ContentPage
    {
        public ConsultaHistoricaPage()
        {
            // Creates the controls declared in the matching XAML.
            InitializeComponent();
        
        }
    }
}
