/*
 * Builds the view for one banner as an image that fills its whole area, cropping any overflow,
 * with its source bound to the data item's ImagenId.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lanvaNix.ViewModels;
using lanvaNix.Services;

using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;

namespace lanvaNix.Views
{
    public partial class MainPage : ContentPage
    {

        private object LoadBannerTemplate()
        {
            var image = new Image
            {
                Aspect = Aspect.AspectFill,
            };

            // The path resolves against the image's BindingContext, so the source stays unset
            // until a context is assigned.
            image.SetBinding(Image.SourceProperty, "ImagenId");

            return image;
        }
    }
}
