/*
 * Code-behind for a Xamarin.Forms page whose constructor only loads the layout declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.ListView.XForms;

using lanvaNix.Models;
using lanvaNix.ViewModels;

namespace lanvaNix.Views
{
    public partial class DisponiblesPage : ContentPage
    {
        public DisponiblesPage()
        {
            // XAML-named controls are null until this call builds them.
            InitializeComponent();
        }
    }
}
