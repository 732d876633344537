/*
 * Builds the branch page in code: a map above a single-selection list, both bound to the view
 * model's Sucursales, so the pins and the list rows show one collection.
 */
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace lanvaNix.Views
{
    public partial class SucursalesPage : ContentPage
    {
        private Map mapView;
        private CollectionView listView;

        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            SetBinding(IsBusyProperty, new Binding("IsBusy"));
            On<iOS>().SetUseSafeArea(true);
            SetDynamicResource(BackgroundColorProperty, "WindowBackgroundColor");
            Visual = VisualMarker.Material;

            var chatItem = new ToolbarItem();
            chatItem.SetBinding(MenuItem.CommandProperty, new Binding("OpenChatCommand"));
            chatItem.SetDynamicResource(MenuItem.IconImageSourceProperty, "ChatIcon");
            ToolbarItems.Add(chatItem);

            var locationIcon = new FontImageSource
            {
                FontFamily = "FontAwesome",
                Size = 20,
                Glyph = "\uF140"
            };
            locationIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
            var locationItem = new ToolbarItem { IconImageSource = locationIcon };
            locationItem.SetBinding(MenuItem.CommandProperty, new Binding("MoveMapToUserCommand"));
            ToolbarItems.Add(locationItem);

            var mapContainer = new StackLayout { HeightRequest = 300 };
            mapContainer.SetDynamicResource(BackgroundColorProperty, "PrimaryColor");

            mapView = new Map(new MapSpan(new Position(18.443373, -69.919283), 0.01, 0.01));
            mapView.SetBinding(Map.ItemsSourceProperty, new Binding("Sucursales"));
            mapView.ItemTemplate = new DataTemplate(LoadPinTemplate);
            mapContainer.Children.Add(mapView);

            var refreshIndicator = new ActivityIndicator
            {
                HeightRequest = 40,
                WidthRequest = 40,
                Margin = new Thickness(0, 10)
            };
            refreshIndicator.SetBinding(IsVisibleProperty, new Binding("IsRefreshing"));
            refreshIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "PrimaryColor");
            refreshIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsRefreshing"));

            listView = new CollectionView { SelectionMode = SelectionMode.Single };
            listView.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding("SelectedSucursal", BindingMode.TwoWay));
            listView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Sucursales"));
            listView.SetDynamicResource(BackgroundColorProperty, "WindowBackgroundColor");

            var listFrame = new Frame
            {
                HasShadow = false,
                BackgroundColor = Color.Transparent,
                BorderColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryColor"],
                CornerRadius = 6,
                Padding = new Thickness(0),
                Margin = new Thickness(10),
                Content = new StackLayout { Children = { refreshIndicator, listView } }
            };

            var pageLayout = new StackLayout { Children = { mapContainer, listFrame } };
            Content = new Grid { Children = { pageLayout } };
        }

        /// <summary>
        /// One pin per branch, at its position.
        /// </summary>
        private object LoadPinTemplate()
        {
            var pin = new Pin();
            pin.SetBinding(Pin.LabelProperty, new Binding("Nombre"));
            pin.SetBinding(Pin.AddressProperty, new Binding("Direccion"));
            // Each item needs a Maps Position value here, since the pin's location comes only from
            // this binding.
            pin.SetBinding(Pin.PositionProperty, new Binding("Position"));
            return pin;
        }
    }
}
