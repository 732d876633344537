/*
 * Builds in code the row template for this master-detail page's menu list, where each row is a
 * two-column grid showing an icon and a title bound to the item's Icon and Titulo. Both labels
 * take their text colour from the item's IsSelected flag through a converter looked up under
 * "menuColor", first in the page's resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using lanvaNix.ViewModels;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Navigation;
using Prism.Unity;
using Prism;
using Plugin.FilePicker.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Microsoft.AppCenter.Analytics;
using Acr.UserDialogs;
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;

namespace lanvaNix.Views
{
    public partial class MenuPage : MasterDetailPage
    {
        private DataTemplate CreateMenuItemTemplate()
        {
            // The factory runs once per cell created, so each row gets its own grid and labels
            // instead of sharing views.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(10, 15, 10, 15)
                };
                // Star widths split the width left after padding in a 1:9 ratio, so the icon gets
                // a tenth and the title the rest.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9, GridUnitType.Star) });

                var iconLabel = new Label
                {
                    FontSize = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // A dynamic resource re-applies the style if the "IconLabel" entry is replaced
                // later.
                iconLabel.SetDynamicResource(VisualElement.StyleProperty, "IconLabel");
                iconLabel.SetBinding(Label.TextColorProperty, new Binding("IsSelected", converter: GetMenuColorConverter()));
                iconLabel.SetBinding(Label.TextProperty, new Binding("Icon"));
                grid.Children.Add(iconLabel);

                var titleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18
                };
                // The title goes in column 1, and the icon stays in the default column 0.
                Grid.SetColumn(titleLabel, 1);
                titleLabel.SetBinding(Label.TextColorProperty, new Binding("IsSelected", converter: GetMenuColorConverter()));
                titleLabel.SetBinding(Label.TextProperty, new Binding("Titulo"));
                grid.Children.Add(titleLabel);

                return new ViewCell { View = grid };
            });
        }

        private IValueConverter GetMenuColorConverter()
        {
            object value;
            // Page resources take precedence. If the key exists there but holds something that is
            // not a converter, the method returns null without checking the application resources.
            if (Resources != null && Resources.TryGetValue("menuColor", out value))
                return value as IValueConverter;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue("menuColor", out value))
                return value as IValueConverter;
            // Neither dictionary has the key, so both bindings are created without a converter.
            return null;
        }
    }
}
