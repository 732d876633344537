/*
 * Builds the list cell for one menu entry: an icon bound to Icon beside a bold label bound to
 * Titulo, whose color comes from IsSelected through a resource converter.
 */
namespace lanvaNix.Views {
    using Xamarin.Forms;

    public partial class MenuPage : global::Xamarin.Forms.MasterDetailPage {

        private object CreateMenuItemCell() {
            var grid = new Grid {
                Padding = new Thickness(10d, 15d, 10d, 15d)
            };
            // Star widths split the row 1:9, so a 300-wide cell minus 20 of padding gives the icon
            // 28 and the title 252.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9, GridUnitType.Star) });

            var icon = new Image();
            icon.SetBinding(Image.SourceProperty, new Binding("Icon"));
            // With no column set, the icon stays in column 0.
            grid.Children.Add(icon);

            var title = new Label {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = 18
            };
            Grid.SetColumn(title, 1);

            object menuColor;
            // The page's resources are tried first, then the application's; if neither holds the
            // key, menuColor stays null and the binding has no converter.
            if (!Resources.TryGetValue("menuColor", out menuColor) && Application.Current != null) {
                Application.Current.Resources.TryGetValue("menuColor", out menuColor);
            }
            title.SetBinding(Label.TextColorProperty, new Binding("IsSelected", converter: (IValueConverter)menuColor));
            title.SetBinding(Label.TextProperty, new Binding("Titulo"));
            grid.Children.Add(title);

            var cell = new ViewCell {
                View = grid
            };
            return cell;
        }
    }
}
