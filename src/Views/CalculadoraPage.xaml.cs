using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class CalculadoraPage : ContentPage
    {
        public CalculadoraPage()
        {
            // Builds the XAML-declared controls; it must run before any code uses them.
            InitializeComponent();
            // Sets the list's item template in code.
            tarifasList.ItemTemplate = CreateDetalleTemplate();
        }
    }
}
