/*
 * Defines the row layout used to display one detail line inside a list on the calculator page.
 * Each row is a two-row grid: the product name as a header across the full width, then quantity,
 * unit, price and net amount side by side. Price and net are shown with two decimals.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    public partial class CalculadoraPage : ContentPage
    {
        private static DataTemplate CreateDetalleTemplate()
        {
            // The lambda runs once for every cell the list creates, so each row gets its own
            // controls. The binding paths are plain property names, looked up on that row's item
            // at runtime.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(10) };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Star widths 2:2:3:3 split the width inside the padding into 2/10, 2/10, 3/10 and
                // 3/10. This gives the two numeric amounts the wider columns.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                var nombreLabel = new Label();
                // The style is fetched by resource key and follows later changes to that resource.
                nombreLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
                nombreLabel.SetBinding(Label.TextProperty, "ProductoNombre");
                // With no row set, the label stays in row 0 and spans all four columns.
                Grid.SetColumnSpan(nombreLabel, 4);
                grid.Children.Add(nombreLabel);

                var cantidadLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                cantidadLabel.SetBinding(Label.TextProperty, "Cantidad");
                Grid.SetRow(cantidadLabel, 1);
                Grid.SetColumn(cantidadLabel, 0);
                grid.Children.Add(cantidadLabel);

                var unidadLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                unidadLabel.SetBinding(Label.TextProperty, "UnidadID");
                Grid.SetRow(unidadLabel, 1);
                Grid.SetColumn(unidadLabel, 1);
                grid.Children.Add(unidadLabel);

                var precioLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
                // "N2" uses the current culture; 1234.5 becomes "1,234.50" where commas group
                // thousands.
                precioLabel.SetBinding(Label.TextProperty, "Precio", stringFormat: "{0:N2}");
                Grid.SetRow(precioLabel, 1);
                Grid.SetColumn(precioLabel, 2);
                grid.Children.Add(precioLabel);

                var netoLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
                netoLabel.SetBinding(Label.TextProperty, "Neto", stringFormat: "{0:N2}");
                Grid.SetRow(netoLabel, 1);
                Grid.SetColumn(netoLabel, 3);
                grid.Children.Add(netoLabel);

                // The grid is wrapped in a ViewCell so list views can host it as a cell.
                return new ViewCell { View = grid };
            });
        }
    }
}
