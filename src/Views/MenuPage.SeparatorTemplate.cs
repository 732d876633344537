/*
 * Builds a data template for menu separator rows: a thin line, inset by padding inside a
 * five-unit-high layout, wrapped in a disabled cell.
 */
using lanvaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace lanvaNix.Views
{
	public partial class MenuPage : MasterDetailPage
	{
			private DataTemplate CreateSeparatorTemplate()
			{
				return new DataTemplate(() =>
				{
					var separator = new BoxView { HeightRequest = 1d };
					// A dynamic resource lets the line's colour follow runtime changes to the
					// resource.
					separator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");

					var layout = new StackLayout
					{
						HeightRequest = 5d,
						Padding = new Thickness(40d, 0d, 20d, 0d)
					};
					layout.Children.Add(separator);

					return new ViewCell
					{
						IsEnabled = false,
						View = layout
					};
				});
			}
		}
}
