/*
 * Builds in code the list cell that shows one Factura: a two-column grid whose labels bind by
 * property name to the item the cell is bound to, each styled through dynamic resources so theme
 * changes apply. The selection icon's container and the checkbox instead bind through the page to
 * its view model's FacturaSelected and DomicilioEnabled flags. So those widgets appear only when
 * the page enables them, while their own visibility or checked state follows the item's Selected
 * property. Each call returns a new, independent ViewCell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prism;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    public partial class DisponiblesPage : ContentPage
    {
        private ViewCell CreateFacturaCell()
        {
            var grid = new Grid
            {
                RowSpacing = 5,
                Margin = new Thickness(5),
                Padding = new Thickness(0, 0, 10, 0)
            };
            // The star column takes whatever width is left, so the left-hand texts shrink or
            // truncate while the auto column sizes to its widest child: value, weight, date or
            // checkbox.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Auto rows size to their content, so each row is as tall as its tallest label.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var recepcionLabel = new Label { Margin = new Thickness(0, 5, 0, 0) };
            recepcionLabel.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
            recepcionLabel.SetBinding(Label.TextProperty, "RecepcionID");
            // Grid.Children.Add takes the column before the row, so this places the label at
            // column 0, row 0.
            grid.Children.Add(recepcionLabel, 0, 0);

            var contenidoLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation };
            contenidoLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
            contenidoLabel.SetBinding(Label.TextProperty, "Contenido");
            grid.Children.Add(contenidoLabel, 0, 1);

            var suplidorLabel = new Label();
            suplidorLabel.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
            suplidorLabel.SetBinding(Label.TextProperty, "Suplidor");
            grid.Children.Add(suplidorLabel, 0, 2);

            var valorLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalTextAlignment = TextAlignment.End
            };
            valorLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
            valorLabel.SetBinding(Label.TextProperty, "ValorNetoStr");
            grid.Children.Add(valorLabel, 1, 0);

            var pesoLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            pesoLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
            // The bound value is formatted into the string, so a TotalPeso of 12.5 shows as "12.5
            // lbs.".
            pesoLabel.SetBinding(Label.TextProperty, "TotalPeso", stringFormat: "{0} lbs.");
            grid.Children.Add(pesoLabel, 1, 1);

            var fechaLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            fechaLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
            fechaLabel.SetBinding(Label.TextProperty, "Fecha");
            grid.Children.Add(fechaLabel, 1, 2);

            var enviadoPorLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            enviadoPorLabel.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
            enviadoPorLabel.SetBinding(Label.TextProperty, "EnviadoPor");
            grid.Children.Add(enviadoPorLabel, 0, 3);

            var seleccionLayout = new StackLayout { Padding = new Thickness(0) };
            // The source is the page so the binding reads the page's view model rather than the
            // Factura the cell is bound to.
            seleccionLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("BindingContext.FacturaSelected", source: this));

            // The IconLabel style is looked up in the page resources first, then in the
            // application resources. If neither holds it, or it is not a Style, the label's Style
            // ends up null. The lookup happens once here, so later changes to that resource do not
            // reach the cell.
            object iconLabelStyle;
            if (!Resources.TryGetValue("IconLabel", out iconLabelStyle) && Application.Current != null)
                Application.Current.Resources.TryGetValue("IconLabel", out iconLabelStyle);

            var seleccionLabel = new Label
            {
                Style = iconLabelStyle as Style,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            seleccionLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
            // The icon shows only when the item's Selected is true and the surrounding layout is
            // visible because the page's FacturaSelected is true.
            seleccionLabel.SetBinding(VisualElement.IsVisibleProperty, "Selected");
            seleccionLayout.Children.Add(seleccionLabel);
            // This shares column 0, row 2 with the supplier label, and End alignment keeps the
            // icon at the right edge of that column.
            grid.Children.Add(seleccionLayout, 0, 2);

            var seleccionCheckBox = new CheckBox
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            seleccionCheckBox.SetDynamicResource(CheckBox.ColorProperty, "PrimaryColor");
            seleccionCheckBox.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("BindingContext.DomicilioEnabled", source: this));
            // CheckBox.IsChecked binds two-way by default, so ticking the box writes back to the
            // item's Selected, which also drives the icon label above.
            seleccionCheckBox.SetBinding(CheckBox.IsCheckedProperty, "Selected");
            grid.Children.Add(seleccionCheckBox, 1, 3);

            var separador = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Center
            };
            separador.SetDynamicResource(BoxView.ColorProperty, "SystemGray");
            // Spanning both columns in row 4 draws a one-unit divider across the full cell width
            // beneath the item's content.
            Grid.SetColumnSpan(separador, 2);
            Grid.SetRow(separador, 4);
            grid.Children.Add(separador);

            return new ViewCell { View = grid };
        }
    }
}
