using Xamarin.Forms;

namespace lanvaNix.Views
{
	public partial class MainPage : ContentPage
	{
	}
}
