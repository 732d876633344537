/*
 * Builds the row template for the shipment list on this page. The returned DataTemplate makes a
 * ViewCell holding a grid of labels bound to the row item's properties, plus an icon whose tap
 * passes that item to a command on the page's binding context. The method must run on the page
 * instance, because the tap binding uses the page itself as its source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    public partial class RastreoPage : ContentPage
    {
        private DataTemplate CreateRastreoItemTemplate()
        {
            // The lambda runs once for each cell the list creates, so every row gets its own grid
            // and labels; a view can have only one parent, so rows cannot share controls.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 1,
                    Padding = new Thickness(15, 5),
                    RowSpacing = 2
                };
                // The four auto-height rows stack the left column's text, and each row takes the
                // height of its tallest child.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The star columns split, in a 7:3 ratio, what is left after the fixed 30-unit
                // icon column. For example, a width of 360 minus 30 of padding minus 2 of column
                // spacing leaves 328; minus 30 leaves 298, which splits into about 208.6 and 89.4.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                // No row or column is set here, so this label sits at row 0, column 0 by default.
                var contenidoLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
                contenidoLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
                contenidoLabel.SetBinding(Label.TextProperty, "Contenido");
                grid.Children.Add(contenidoLabel);

                var enviaLabel = new Label { HorizontalOptions = LayoutOptions.FillAndExpand };
                Grid.SetRow(enviaLabel, 1);
                enviaLabel.SetBinding(Label.TextProperty, "EnviaNombre");
                grid.Children.Add(enviaLabel);

                var transportistaLabel = new Label { HorizontalOptions = LayoutOptions.FillAndExpand };
                Grid.SetRow(transportistaLabel, 2);
                transportistaLabel.SetBinding(Label.TextProperty, "TransportistaID");
                grid.Children.Add(transportistaLabel);

                var trackingLabel = new Label { HorizontalOptions = LayoutOptions.FillAndExpand };
                Grid.SetRow(trackingLabel, 3);
                trackingLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
                trackingLabel.SetBinding(Label.TextProperty, "Tracking");
                grid.Children.Add(trackingLabel);

                var fobLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // This label spans rows 0 and 1 of column 1, and the date label takes rows 2 and 3
                // below it, so the two right-hand labels never overlap.
                Grid.SetRowSpan(fobLabel, 2);
                Grid.SetColumn(fobLabel, 1);
                fobLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
                // The format "{0:N2}" shows group separators and two decimals; for example, 1234.5
                // shows as 1,234.50 under an en-US culture.
                fobLabel.SetBinding(Label.TextProperty, new Binding("FOB", stringFormat: "{0:N2}"));
                grid.Children.Add(fobLabel);

                var fechaLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetRow(fechaLabel, 2);
                Grid.SetRowSpan(fechaLabel, 2);
                Grid.SetColumn(fechaLabel, 1);
                // There is no format here, so the label shows whatever text the property's value
                // converts to.
                fechaLabel.SetBinding(Label.TextProperty, "FechaEntrega");
                grid.Children.Add(fechaLabel);

                var facturaLabel = new Label
                {
                    Text = "\uF1C5",
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalOptions = LayoutOptions.Center
                };
                facturaLabel.SetDynamicResource(VisualElement.StyleProperty, "IconLabel");
                Grid.SetColumn(facturaLabel, 2);
                // Spanning all four rows with centered vertical options keeps the icon midway down
                // the cell, however tall the text rows grow.
                Grid.SetRowSpan(facturaLabel, 4);
                Grid.SetRow(facturaLabel, 0);
                // A value set on the element takes precedence over style setters, so this color
                // wins over any TextColor in the IconLabel style.
                facturaLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

                var facturaTap = new TapGestureRecognizer();
                // Inside the cell, BindingContext is the shipment item, so the command is taken
                // from the BindingContext of the page. This lets one command on that context
                // serve every row.
                facturaTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowFacturaCommand", source: this));
                // The path "." passes the whole row item as the command parameter, not one of its
                // properties.
                facturaTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                facturaLabel.GestureRecognizers.Add(facturaTap);
                grid.Children.Add(facturaLabel);

                return new ViewCell { View = grid };
            });
        }
    }
}
