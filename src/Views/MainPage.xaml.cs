using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            // Builds the XAML layout; named elements stay null until this runs.
            this.InitializeComponent();

            // Noticias en su propia plantilla; el carrusel muestra la imagen de cada banner.
            listView.ItemTemplate = new DataTemplate(new NoticiaItemTemplate().LoadDataTemplate);
            bannerRotator.ItemTemplate = new DataTemplate(LoadBannerTemplate);
        }
    }
}
