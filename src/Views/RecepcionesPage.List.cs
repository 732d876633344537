/*
 * Sets up the reception list page: after loading the XAML it gives the list view a code-built
 * group header, an item template from RecepcionItemTemplate and a pull-to-refresh command. Each
 * group header is a three-column grid that shows an expand state icon, the group key passed
 * through a converter, and the number of items in the group. Colors and styles come from dynamic
 * resources, so they follow the app's theme.
 */
using lanvaNix.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class RecepcionesPage : ContentPage
    {
        public RecepcionesPage()
        {
            // This must run first: it creates listView and loads the page Resources, where the
            // header template later looks up estatusConverter.
            InitializeComponent();

            listView.GroupHeaderTemplate = CreateGroupHeaderTemplate();
            listView.ItemTemplate = new DataTemplate(new RecepcionItemTemplate().LoadDataTemplate);

            // The command only shows the refresh indicator for about one second and then clears
            // it; it does not reload any items.
            listView.PullToRefreshCommand = new Command(async () =>
            {
                listView.IsPullToRefreshing = true;

                await Task.Delay(1000);

                listView.IsPullToRefreshing = false;
            });
        }

        DataTemplate CreateGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(5, 5),
                    Padding = new Thickness(5)
                };
                grid.SetDynamicResource(VisualElement.BackgroundColorProperty, "GroupColor");
                // The columns are a fixed 30 for the icon, all remaining width for the status
                // text, and a fixed 40 for the count.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

                var downIcon = new Label
                {
                    Text = "\uF078",
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                downIcon.SetDynamicResource(VisualElement.StyleProperty, "IconLabel");
                downIcon.SetDynamicResource(VisualElement.BackgroundColorProperty, "GroupColor");
                downIcon.SetDynamicResource(Label.TextColorProperty, "GroupTextColor");
                Grid.SetColumn(downIcon, 0);
                grid.Children.Add(downIcon);

                var upIcon = new Label
                {
                    Text = "\uF077",
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                upIcon.SetDynamicResource(VisualElement.StyleProperty, "IconLabel");
                upIcon.SetDynamicResource(VisualElement.BackgroundColorProperty, "GroupColor");
                // Both icons sit in column 0, and upIcon is added later, so it draws over
                // downIcon. When IsExpand is false it hides and downIcon shows through.
                upIcon.SetBinding(VisualElement.IsVisibleProperty, "IsExpand");
                upIcon.SetDynamicResource(Label.TextColorProperty, "GroupTextColor");
                Grid.SetColumn(upIcon, 0);
                grid.Children.Add(upIcon);

                var statusLabel = new Label();
                // The converter is read from the page Resources each time a header is built, and
                // it turns the group's Key into display text.
                statusLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)Resources["estatusConverter"]));
                statusLabel.SetDynamicResource(VisualElement.StyleProperty, "LargeLabelStyle");
                statusLabel.SetDynamicResource(Label.TextColorProperty, "GroupTextColor");
                Grid.SetColumn(statusLabel, 1);
                grid.Children.Add(statusLabel);

                var countLabel = new Label();
                // Count is the number of items in the group, for example 3 for a group with three
                // receptions.
                countLabel.SetBinding(Label.TextProperty, "Count");
                countLabel.SetDynamicResource(VisualElement.StyleProperty, "LargeLabelStyle");
                countLabel.HorizontalTextAlignment = TextAlignment.Center;
                countLabel.SetDynamicResource(Label.TextColorProperty, "GroupTextColor");
                Grid.SetColumn(countLabel, 2);
                grid.Children.Add(countLabel);

                return new ViewCell { View = grid };
            });
        }

    }
}
