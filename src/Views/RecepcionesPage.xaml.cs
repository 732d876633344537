using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lanvaNix.Helpers;
using Syncfusion.XForms.Shimmer;
using Xamarin.Forms.PancakeView;
using Syncfusion.ListView.XForms;
using Syncfusion.DataSource;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace lanvaNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecepcionesPage : ContentPage
    {
        /// <summary>
        /// All list sorting, status grouping and commands are declared in the XAML, so this page
        /// keeps no state.
        /// </summary>
        public RecepcionesPage()
        {
            // Builds the XAML-declared controls; nothing on the page exists before this call.
            InitializeComponent();
        }
    }
}
