/*
 * Builds in code a list cell for a menu row. The cell holds an icon, a title and a rounded badge
 * in a 1:8:1 star grid, each bound to the row's IsSelected, Icon, Titulo and Badge properties.
 * Styles and the color converter are looked up in the page's resources, then the application's.
 */
namespace lanvaNix.Views
{
    using Xamarin.Forms;

    public partial class MenuPage : MasterDetailPage
    {
        /// <summary>
        /// Each call builds new views, so no element is shared between rows.
        /// </summary>
        internal object CreateBadgedMenuItemCell()
        {
            // Star widths split what padding leaves: a 300-wide row keeps 280, giving columns of
            // 28, 224 and 28.
            var grid = new Grid
            {
                Padding = new Thickness(10, 15, 10, 15),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            var icon = new Label
            {
                Style = (Style)FindResource("IconLabel"),
                FontSize = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // If "menuColor" is missing or is not an IValueConverter, the cast yields null and
            // IsSelected is bound with no converter.
            icon.SetBinding(Label.TextColorProperty, new Binding(path: "IsSelected", converter: FindResource("menuColor") as IValueConverter));
            icon.SetBinding(Label.TextProperty, new Binding(path: "Icon"));
            grid.Children.Add(icon);

            var title = new Label
            {
                FontSize = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(title, 1);
            // A dynamic resource lets the title follow later changes to "NormalLabel", unlike the
            // icon's style, which is fetched once.
            title.SetDynamicResource(VisualElement.StyleProperty, "NormalLabel");
            title.SetBinding(Label.TextColorProperty, new Binding(path: "IsSelected", converter: FindResource("menuColor") as IValueConverter));
            title.SetBinding(Label.TextProperty, new Binding(path: "Titulo"));
            grid.Children.Add(title);


            var count = new Xamarin.Forms.PancakeView.PancakeView
            {
                CornerRadius = 6,
                Padding = new Thickness(3),
                Content = new Label
                {
                    BackgroundColor = Color.Transparent,
                    VerticalTextAlignment = TextAlignment.End,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 14,
                }
            };
            Grid.SetColumn(count, 2);
            count.SetDynamicResource(VisualElement.BackgroundColorProperty, "BadgeBackgroundColor");

            // Content is typed as View, and binding works on any bindable object, so no cast to
            // Label is needed.
            count.Content.SetDynamicResource(Label.TextColorProperty, "BadgeTextColor");
            count.Content.SetBinding(Label.TextProperty, new Binding(path: "Badge"));

            grid.Children.Add(count);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// Page resources win over application ones, and null is returned when neither holds the
        /// key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
