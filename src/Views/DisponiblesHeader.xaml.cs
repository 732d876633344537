using Xamarin.Forms;

namespace lanvaNix.Views
{
    /// <summary>
    /// Cabecera de la lista de Disponibles: cantidad, total y pago de la factura elegida. Toma la
    /// página de la lista como BindingContext.
    /// </summary>
    public partial class DisponiblesHeader : ContentView
    {
        public DisponiblesHeader()
        {
            InitializeComponent();
        }
    }
}
