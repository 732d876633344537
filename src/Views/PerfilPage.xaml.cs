/*
 * Code-behind for the profile page: after loading its XAML, it sets carnetImage from the embedded
 * resource whose name IAppInfo supplies.
 */
using lanvaNix.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace lanvaNix.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PerfilPage : ContentPage
	{
		public PerfilPage (IAppInfo appInfo)
		{
			InitializeComponent ();
			carnetImage.Source = ImageSource.FromResource(appInfo.CarnetResourceName, typeof(PerfilPage).Assembly);
		}
    }
}
