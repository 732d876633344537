/*
 * Builds the tracking page entirely in code and binds its controls to view-model properties by
 * path, such as Tracking, Data and IsBusy. The search frame holds a tracking entry in its first
 * row and six round carrier buttons in its second row, and each button fires its own bound
 * command. Below the frame sit the pre-alert heading and list, both shown or hidden by
 * ShowPrealertas.
 */
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using Syncfusion.XForms.EffectsView;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RastreoPage : ContentPage
    {
        private Image courierTrackingLogo;
        private Label lblPrealerta;

        public RastreoPage(IAppInfo appInfo)
        {
            InitializeComponent();
            // The logo image is only created inside InitializeComponent, so that call must run
            // first or this line would dereference null.
            courierTrackingLogo.Source = ImageSource.FromResource(appInfo.LogoResourceName, typeof(RastreoPage).Assembly);
        }

        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            SetBinding(IsBusyProperty, new Binding("IsBusy"));
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetDynamicResource(BackgroundColorProperty, "WindowBackgroundColor");
            Visual = VisualMarker.Material;

            var chatItem = new ToolbarItem();
            chatItem.SetBinding(MenuItem.CommandProperty, new Binding("OpenChatCommand"));
            chatItem.SetDynamicResource(MenuItem.IconImageSourceProperty, "ChatIcon");
            ToolbarItems.Add(chatItem);

            var mainGrid = new Grid { Margin = new Thickness(5) };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var searchFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 6f,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 5, 10, 10)
            };
            Grid.SetRow(searchFrame, 0);
            searchFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "WindowBackgroundColor");
            searchFrame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");

            var searchGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 10,
                RowSpacing = 7
            };
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            searchGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

            var trackingInput = new SfTextInputLayout
            {
                InputViewPadding = new Thickness(10),
                ContainerType = ContainerType.Filled,
                ShowHelperText = false,
                Hint = "Tracking / Amazon Url / Guía"
            };
            Grid.SetColumnSpan(trackingInput, 6);
            trackingInput.SetDynamicResource(SfTextInputLayout.UnfocusedColorProperty, "SecondaryTextColor");
            trackingInput.SetDynamicResource(SfTextInputLayout.FocusedColorProperty, "AccentColor");

            var trackingEntry = new Entry
            {
                Visual = VisualMarker.Default,
                HorizontalTextAlignment = TextAlignment.Center
            };
            trackingEntry.SetBinding(Entry.TextProperty, new Binding("Tracking"));
            trackingInput.InputView = trackingEntry;
            searchGrid.Children.Add(trackingInput);

            courierTrackingLogo = new Image
            {
                HeightRequest = 60,
                BackgroundColor = Color.Transparent,
                WidthRequest = 60,
                Aspect = Aspect.AspectFill
            };
            searchGrid.Children.Add(CreateTrackButton("RastreoInternoCommand", 0, courierTrackingLogo));
            searchGrid.Children.Add(CreateTrackButton("TrackUpsCommand", 2, CreateCarrierImage("lanvaNix.Resources.Images.ups.png")));
            searchGrid.Children.Add(CreateTrackButton("TrackDhlCommand", 4, CreateCarrierImage("lanvaNix.Resources.Images.dhl.png")));
            searchGrid.Children.Add(CreateTrackButton("TrackFedexCommand", 3, CreateCarrierImage("lanvaNix.Resources.Images.fedex.png")));
            searchGrid.Children.Add(CreateTrackButton("TrackUspsCommand", 1, CreateCarrierImage("lanvaNix.Resources.Images.usps.png")));
            searchGrid.Children.Add(CreateTrackButton("TrackAmazonCommand", 5, CreateCarrierImage("lanvaNix.Resources.Images.amazon.png")));

            searchFrame.Content = searchGrid;
            mainGrid.Children.Add(searchFrame);

            lblPrealerta = new Label
            {
                Margin = new Thickness(0, 5),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                Text = "Pre-Alertas Recientes"
            };
            Grid.SetRow(lblPrealerta, 1);
            lblPrealerta.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPrealertas"));
            mainGrid.Children.Add(lblPrealerta);

            var listFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(0),
                CornerRadius = 6f
            };
            Grid.SetRow(listFrame, 2);
            listFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPrealertas"));
            listFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "WindowBackgroundColor");
            listFrame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");

            var listLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0
            };

            var emptyImage = new Image
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 300,
                HeightRequest = 300,
                Aspect = Aspect.AspectFit,
                Source = ResourceImage("lanvaNix.Resources.Images.empty.png")
            };
            emptyImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmpty"));
            listLayout.Children.Add(emptyImage);

            var preAlertasList = new ListView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true
            };
            preAlertasList.SetBinding(ListView.IsRefreshingProperty, new Binding("IsBusy"));
            preAlertasList.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasData"));
            preAlertasList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedPreAlerta", BindingMode.TwoWay));
            preAlertasList.SetBinding(ListView.ItemsSourceProperty, new Binding("Data"));
            preAlertasList.ItemTemplate = CreateRastreoItemTemplate();
            listLayout.Children.Add(preAlertasList);

            listFrame.Content = listLayout;
            mainGrid.Children.Add(listFrame);

            Content = mainGrid;
        }

        private static SfEffectsView CreateTrackButton(string commandPath, int column, Image image)
        {
            var button = new SfEffectsView
            {
                IsClippedToBounds = true,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 60,
                WidthRequest = 60,
                CornerRadius = new Thickness(30),
                Content = image
            };
            button.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding(commandPath));
            button.SetDynamicResource(VisualElement.BackgroundColorProperty, "SystemGray6");
            Grid.SetColumn(button, column);
            // Row 1 places every button beneath the entry, which spans all six columns of row 0.
            Grid.SetRow(button, 1);
            return button;
        }

        private static Image CreateCarrierImage(string source)
        {
            return new Image
            {
                Aspect = Aspect.AspectFill,
                Source = ResourceImage(source)
            };
        }

        private static ImageSource ResourceImage(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }
    }
}
