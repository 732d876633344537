/*
 * Xamarin.Forms page whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lanvaNix.ViewModels;

namespace lanvaNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DomiciliosPage : ContentPage
    {
        public DomiciliosPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
