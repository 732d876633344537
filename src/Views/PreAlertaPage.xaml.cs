/*
 * Builds a form in code; each field, image and toolbar command binds by name to the binding
 * context.
 */
using Syncfusion.SfNumericTextBox.XForms;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;

namespace lanvaNix.Views
{
    public partial class PreAlertaPage : ContentPage
    {
        public PreAlertaPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Colors and styles are read from application resources by key, so those keys must exist.
        /// </summary>
        void InitializeComponent()
        {
            var resources = Application.Current.Resources;
            double controlHeight = Device.RuntimePlatform == Device.iOS ? 40 : Device.RuntimePlatform == Device.Android ? 50 : -1;

            SfTextInputLayout CreateInputLayout(string hint)
            {
                var layout = new SfTextInputLayout
                {
                    ContainerType = ContainerType.Outlined,
                    IsHintAlwaysFloated = true,
                    ShowHelperText = false,
                    Hint = hint
                };
                layout.SetDynamicResource(SfTextInputLayout.UnfocusedColorProperty, "SecondaryTextColor");
                layout.SetDynamicResource(SfTextInputLayout.FocusedColorProperty, "AccentColor");
                return layout;
            }

            this.SetBinding(TitleProperty, "Title");
            this.SetBinding(IsBusyProperty, "IsBusy");
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetDynamicResource(BackgroundColorProperty, "WindowBackgroundColor");
            Visual = VisualMarker.Material;

            var chatItem = new ToolbarItem();
            chatItem.SetBinding(MenuItem.CommandProperty, "OpenChatCommand");
            chatItem.SetDynamicResource(MenuItem.IconImageSourceProperty, "ChatIcon");
            ToolbarItems.Add(chatItem);

            var sendItem = new ToolbarItem { Text = "Enviar" };
            sendItem.SetBinding(MenuItem.CommandProperty, "SendPreAlertaCommand");
            ToolbarItems.Add(sendItem);

            var outerFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(5),
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(10),
                BorderColor = (Color)resources["PrimaryColor"],
                CornerRadius = 6
            };

            var grid = new Grid
            {
                RowSpacing = 10,
                Margin = new Thickness(10),
                ColumnSpacing = 3
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });

            // Carrier
            var carrierLayout = CreateInputLayout("Transportista");
            carrierLayout.InputViewPadding = new Thickness(10, 3);
            Grid.SetColumnSpan(carrierLayout, 3);
            var picker = new Picker
            {
                BackgroundColor = Color.Transparent,
                FontFamily = "RegularFont",
                Visual = VisualMarker.Default,
                HeightRequest = controlHeight,
                TextColor = (Color)resources["AccentColor"]
            };
            picker.SetBinding(Picker.ItemsSourceProperty, "Transportistas");
            picker.SetBinding(Picker.SelectedItemProperty, "Transportista");
            carrierLayout.InputView = picker;
            grid.Children.Add(carrierLayout);

            // Tracking
            var trackingLayout = CreateInputLayout("Tracking");
            trackingLayout.InputViewPadding = new Thickness(10, 3);
            Grid.SetColumnSpan(trackingLayout, 3);
            Grid.SetRow(trackingLayout, 1);
            var entry = new Entry
            {
                TextColor = (Color)resources["AccentColor"],
                HeightRequest = controlHeight,
                Visual = VisualMarker.Default
            };
            entry.SetBinding(Entry.TextProperty, "Tracking");
            trackingLayout.InputView = entry;
            grid.Children.Add(trackingLayout);

            // Date
            var dateLayout = CreateInputLayout("Fecha");
            Grid.SetRow(dateLayout, 2);
            if (Device.RuntimePlatform == Device.iOS)
            {
                dateLayout.InputViewPadding = new Thickness(10, 3);
            }
            var datePicker = new DatePicker
            {
                BackgroundColor = Color.Transparent,
                FontFamily = "RegularFont",
                Visual = VisualMarker.Default,
                HeightRequest = controlHeight,
                Format = "dd-MMM-yy"
            };
            datePicker.SetBinding(DatePicker.DateProperty, "Fecha");
            datePicker.SetDynamicResource(DatePicker.TextColorProperty, "AccentColor");
            dateLayout.InputView = datePicker;
            grid.Children.Add(dateLayout);

            // Amount
            var amountLayout = CreateInputLayout("Monto USD");
            amountLayout.InputViewPadding = new Thickness(10, 3);
            Grid.SetRow(amountLayout, 2);
            Grid.SetColumn(amountLayout, 2);
            var numericTextBox = new SfNumericTextBox();
            numericTextBox.SetBinding(SfNumericTextBox.ValueProperty, "Valor");
            numericTextBox.SetValue(SfNumericTextBox.TextColorProperty, (Color)resources["AccentColor"]);
            numericTextBox.HeightRequest = controlHeight;
            numericTextBox.SetValue(SfNumericTextBox.SelectAllOnFocusProperty, true);
            numericTextBox.SetValue(SfNumericTextBox.WatermarkProperty, "Valor FOB");
            numericTextBox.SetValue(SfNumericTextBox.TextAlignmentProperty, TextAlignment.End);
            numericTextBox.SetValue(SfNumericTextBox.MaximumNumberDecimalDigitsProperty, 2);
            numericTextBox.SetValue(SfNumericTextBox.FormatStringProperty, "n");
            numericTextBox.SetValue(SfNumericTextBox.EnableGroupSeparatorProperty, true);
            amountLayout.InputView = numericTextBox;
            grid.Children.Add(amountLayout);

            // Supplier
            var supplierLayout = CreateInputLayout("Proveedor");
            supplierLayout.InputViewPadding = new Thickness(10, 3);
            Grid.SetRow(supplierLayout, 3);
            Grid.SetColumnSpan(supplierLayout, 3);
            var proveedorEntry = new Entry
            {
                TextColor = (Color)resources["AccentColor"],
                Visual = VisualMarker.Default,
                HeightRequest = controlHeight
            };
            proveedorEntry.SetBinding(Entry.TextProperty, "Proveedor");
            supplierLayout.InputView = proveedorEntry;
            grid.Children.Add(supplierLayout);

            // Contents
            var contentsLayout = CreateInputLayout("Contenido");
            contentsLayout.InputViewPadding = new Thickness(10, 3);
            Grid.SetRow(contentsLayout, 4);
            Grid.SetColumnSpan(contentsLayout, 3);
            var contenidoEntry = new Entry
            {
                TextColor = (Color)resources["AccentColor"],
                Visual = VisualMarker.Default,
                HeightRequest = controlHeight
            };
            contenidoEntry.SetBinding(Entry.TextProperty, "Contenido");
            contentsLayout.InputView = contenidoEntry;
            grid.Children.Add(contentsLayout);

            // Invoice attachment
            var frame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(5),
                Margin = new Thickness(20),
                BorderColor = (Color)resources["AccentColor"],
                CornerRadius = 12,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(frame, 6);
            Grid.SetColumnSpan(frame, 3);
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "PickImageCommand");
            frame.GestureRecognizers.Add(tapGestureRecognizer);

            var stackLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var image = new Image();
            image.SetBinding(VisualElement.IsVisibleProperty, "UsingImage");
            image.SetBinding(Image.SourceProperty, "ImageSource");
            stackLayout.Children.Add(image);

            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = (Color)resources["AccentColor"]
            };
            label.SetBinding(VisualElement.IsVisibleProperty, "UsingFile");
            label.SetBinding(Label.TextProperty, "FileData.FileName");
            stackLayout.Children.Add(label);

            var emptyFileIcon = new Label
            {
                Style = (Style)resources["IconLabel"],
                Text = "\uF016",
                FontSize = 90,
                TextColor = Color.Silver,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            emptyFileIcon.SetBinding(VisualElement.IsVisibleProperty, "IsNew");
            Grid.SetRow(emptyFileIcon, 6);
            Grid.SetColumnSpan(emptyFileIcon, 3);
            stackLayout.Children.Add(emptyFileIcon);

            frame.Content = stackLayout;
            grid.Children.Add(frame);
            outerFrame.Content = grid;
            Content = outerFrame;
        }
    }
}
