/*
 * Builds in code the list cell for a news item. It is a two-row grid with an accent strip on the
 * left, the bound title and formatted date on the first row, and the bound summary on the second
 * row under both. Styles and colors are dynamic resources, so they follow changes to the resource
 * dictionary.
 */
namespace lanvaNix.Views
{
	using Xamarin.Forms;

	public partial class MainPage : ContentPage
	{
		private sealed partial class NoticiaItemTemplate
		{
			internal object LoadDataTemplate ()
			{
				var grid = new Grid
				{
					Padding = new Thickness(15),
					ColumnSpacing = 5,
					RowSpacing = 5
				};
				// Widths are 5 for the strip, the rest for text, and a fixed 100 for the date,
				// matching the date label's WidthRequest.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var marker = new BoxView { WidthRequest = 3 };
				// Spanning both rows keeps the strip beside the title and the summary.
				Grid.SetRowSpan(marker, 2);
				marker.SetDynamicResource(BoxView.ColorProperty, "PrimaryColor");
				grid.Children.Add(marker);

				var title = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				title.SetBinding(Label.TextProperty, "Titulo");
				Grid.SetColumn(title, 1);
				title.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
				grid.Children.Add(title);

				var date = new Label
				{
					WidthRequest = 100,
					VerticalTextAlignment = TextAlignment.Center,
					LineBreakMode = LineBreakMode.NoWrap
				};
				// The month abbreviation follows the current culture.
				date.SetBinding(Label.TextProperty, "Fecha", stringFormat: "{0:dd-MMM-yyyy}");
				Grid.SetColumn(date, 2);
				date.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
				date.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");
				grid.Children.Add(date);

				var summary = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					Margin = new Thickness(0, 10, 0, 0)
				};
				summary.SetBinding(Label.TextProperty, "Resumen");
				summary.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
				// This local value takes precedence over any FontFamily set by the style.
				summary.FontFamily = "RegularFont";
				Grid.SetRow(summary, 1);
				Grid.SetColumn(summary, 1);
				// The summary spans the title and date columns, so it also uses the date's 100
				// units.
				Grid.SetColumnSpan(summary, 2);
				grid.Children.Add(summary);

				// The grid is wrapped in a ViewCell because a list's item template must produce a
				// Cell.
				return new ViewCell { View = grid };
			}
		}
	}
}
