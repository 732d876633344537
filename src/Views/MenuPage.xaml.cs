/*
 * Code-behind for a master-detail page that turns the ivFoto element 90 degrees on Android only,
 * and plays a centred ripple on a tapped effects view.
 */
using lanvaNix.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : MasterDetailPage
    {
        public MenuPage()
        {
            InitializeComponent();
            if(Device.RuntimePlatform == "Android")
            {
                ivFoto.Rotation = 90;
            }
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Any other sender type gives null here, so the next line does nothing instead of
            // throwing.
            var view = sender as Syncfusion.XForms.EffectsView.SfEffectsView;
            view?.ApplyEffects(Syncfusion.XForms.EffectsView.SfEffects.Ripple, Syncfusion.XForms.EffectsView.RippleStartPosition.Center);
        }

    }
}
