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
    }
}
