/*
 * Builds the branch list page: the constructor recentres the map on request and gives the list a
 * row template built in code. Each row is a grid of icon and value labels bound to one branch
 * item, plus three tappable icons. Their commands are read from the list's own binding context,
 * and the tapped item is passed as the parameter. Colours use dynamic resources so they follow
 * later resource changes, while the icon style is read once per row.
 */
using lanvaNix.Helpers;
using Prism.Events;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace lanvaNix.Views
{
	public partial class SucursalesPage : ContentPage
	{
		public SucursalesPage (IEventAggregator eventAggregator)
		{
			// This creates mapView and listView from the XAML, so it must run before the
			// subscription and the template assignment below, which both use those fields.
			InitializeComponent ();

            // El mapa se centra donde la vista de modelo lo pide (usuario o sucursal elegida).
            eventAggregator.GetEvent<MapNeedsRecenterEvent>().Subscribe(posicion =>
                mapView.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(posicion.Latitude, posicion.Longitude), Distance.FromKilometers(1))));

            // The template is set in code so that the row bindings can use listView directly as
            // their binding Source.
            listView.ItemTemplate = LoadSucursalTemplate();
        }

        /// <summary>
        /// The factory passed to DataTemplate runs each time the list builds a row, so every item
        /// gets its own controls and recognizers and nothing is shared between rows.
        /// </summary>
        DataTemplate LoadSucursalTemplate()
        {
            // The columns are a 10-unit icon column, a proportional value column and a 20-unit
            // button column. For example, at width 360 the value column gets 360 - 20 (padding) -
            // 4 (two spacings) - 10 - 20 = 306. Rows 0 to 5 hold the title, address, phone, email,
            // schedule and divider, and each is sized to its content.
            return new DataTemplate(() =>
            {
                //Initialize the controls.
                Grid grid = new Grid()
                {
                    Padding = new Thickness(10),
                    RowSpacing = 5,
                    ColumnSpacing = 2,
                    ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(10)},
                    new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star)},
                    new ColumnDefinition { Width = new GridLength(20)}
                },
                    RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto}
                }
                };
                // Each row grid gets its own name scope, so names registered in one row cannot
                // clash with names in another row.
                NameScope.SetNameScope(grid, new NameScope());

                // With no row or column set, this label sits at row 0, column 0. The IconLabel
                // style is read through the dictionary indexer once per row, so a missing key
                // fails when the row is built. The text colour is a dynamic resource, so it
                // updates if PrimaryColor is replaced.
                Label MarkerLabel = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 10, VerticalOptions = LayoutOptions.Center };
                MarkerLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
                MarkerLabel.SetBinding(Label.TextProperty, new Binding("FavIcon"));
                grid.Children.Add(MarkerLabel);

                Label Title = new Label();
                Title.SetValue(Grid.ColumnProperty, 1);
                Title.SetBinding(Label.TextProperty, new Binding("Nombre"));
                // Unlike the icon labels, the title's style is a dynamic resource, so it follows a
                // later replacement of HeaderLabelStyle.
                Title.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
                grid.Children.Add(Title);

                // This starts the repeated pattern used for rows 1 to 4. An icon label in column 0
                // takes its text from one of the item's icon properties, and the plain value label
                // beside it in column 1 shows the matching data.
                Label Address = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 10, VerticalOptions = LayoutOptions.Center };
                Address.SetValue(Grid.RowProperty, 1);
                Address.SetDynamicResource(Label.TextColorProperty, "SystemGray");
                Address.SetBinding(Label.TextProperty, new Binding("MapaIcon"));
                grid.Children.Add(Address);

                Label AddressValue = new Label();
                AddressValue.SetValue(Grid.RowProperty, 1);
                AddressValue.SetValue(Grid.ColumnProperty, 1);
                AddressValue.SetBinding(Label.TextProperty, new Binding("Direccion"));
                grid.Children.Add(AddressValue);

                Label Phone = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 10, VerticalOptions = LayoutOptions.Center };
                Phone.SetValue(Grid.RowProperty, 2);
                Phone.SetDynamicResource(Label.TextColorProperty, "SystemGray");
                Phone.SetBinding(Label.TextProperty, new Binding("PhoneIcon"));
                grid.Children.Add(Phone);

                Label PhoneValue = new Label();
                PhoneValue.SetValue(Grid.RowProperty, 2);
                PhoneValue.SetValue(Grid.ColumnProperty, 1);
                PhoneValue.SetBinding(Label.TextProperty, new Binding("TelefonoVentas"));
                grid.Children.Add(PhoneValue);

                Label Email = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 10, VerticalOptions = LayoutOptions.Center };
                Email.SetValue(Grid.RowProperty, 3);
                Email.SetDynamicResource(Label.TextColorProperty, "SystemGray");
                Email.SetBinding(Label.TextProperty, new Binding("EmailIcon"));
                grid.Children.Add(Email);

                Label EmailValue = new Label();
                EmailValue.SetValue(Grid.RowProperty, 3);
                EmailValue.SetValue(Grid.ColumnProperty, 1);
                EmailValue.SetBinding(Label.TextProperty, new Binding("Email"));
                grid.Children.Add(EmailValue);

                Label Schedule = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 10, VerticalOptions = LayoutOptions.Center };
                Schedule.SetValue(Grid.RowProperty, 4);
                Schedule.SetDynamicResource(Label.TextColorProperty, "SystemGray");
                Schedule.SetBinding(Label.TextProperty, new Binding("HorarioIcon"));
                grid.Children.Add(Schedule);

                // Only the schedule value sets an explicit font size. The other value labels keep
                // the default size.
                Label ScheduleValue = new Label() { FontSize = 12 };
                ScheduleValue.SetValue(Grid.RowProperty, 4);
                ScheduleValue.SetValue(Grid.ColumnProperty, 1);
                ScheduleValue.SetBinding(Label.TextProperty, new Binding("Horario"));
                grid.Children.Add(ScheduleValue);

                // Spanning rows 1 to 3 and centred vertically, this icon sits midway across the
                // address, phone and email rows in the button column.
                Label PhoneButton = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 16, VerticalOptions = LayoutOptions.Center };
                PhoneButton.SetValue(Grid.RowProperty, 1);
                PhoneButton.SetValue(Grid.RowSpanProperty, 3);
                PhoneButton.SetValue(Grid.ColumnProperty, 2);
                PhoneButton.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
                PhoneButton.SetBinding(Label.TextProperty, new Binding("PhoneButton"));

                TapGestureRecognizer CallTap = new TapGestureRecognizer();
                // The row's BindingContext is the item, so the command is looked up on listView's
                // BindingContext instead. Because of the path, the binding is re-evaluated if that
                // context changes.
                CallTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding
                {
                    Path = "BindingContext.CallCommand",
                    Source = listView
                });
                // A "." path with no Source binds to the recognizer's inherited context, which is
                // the row's item. The command therefore receives the tapped branch itself.
                CallTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding
                {
                    Path = "."
                });
                PhoneButton.GestureRecognizers.Add(CallTap);
                grid.Children.Add(PhoneButton);

                // This icon sits in the title row of the button column. It is aligned to the end,
                // so it rests at the bottom of that row.
                Label MapButton = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 16, VerticalOptions = LayoutOptions.End };
                MapButton.SetValue(Grid.RowProperty, 0);
                MapButton.SetValue(Grid.ColumnProperty, 2);
                MapButton.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
                MapButton.SetBinding(Label.TextProperty, new Binding("MapButton"));
                TapGestureRecognizer ShowMapTap = new TapGestureRecognizer();
                // This uses the same listView-sourced pattern as the call tap, so ShowMapCommand
                // comes from the list's context and gets the row's item as its parameter.
                ShowMapTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding
                {
                    Path = "BindingContext.ShowMapCommand",
                    Source = listView
                });
                ShowMapTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding
                {
                    Path = "."
                });
                MapButton.GestureRecognizers.Add(ShowMapTap);
                grid.Children.Add(MapButton);

                // This icon occupies row 4 of the button column, beside the schedule row. Its tap
                // sends the item to EmailCommand in the same way as the other buttons.
                Label EmailButton = new Label() { Style = (Style)App.Current.Resources["IconLabel"], FontSize = 16, VerticalOptions = LayoutOptions.Center };
                EmailButton.SetValue(Grid.RowProperty, 4);
                EmailButton.SetValue(Grid.ColumnProperty, 2);
                EmailButton.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
                EmailButton.SetBinding(Label.TextProperty, new Binding("EmailButton"));
                TapGestureRecognizer EmailtTap = new TapGestureRecognizer();
                EmailtTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding
                {
                    Path = "BindingContext.EmailCommand",
                    Source = listView
                });
                EmailtTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding
                {
                    Path = "."
                });
                EmailButton.GestureRecognizers.Add(EmailtTap);
                grid.Children.Add(EmailButton);

                // This draws a 1-unit line in the last row, spanning all three columns. A 5-unit
                // top margin separates it from the schedule row.
                BoxView ItemDivider = new BoxView() { HeightRequest = 1 };
                ItemDivider.SetDynamicResource(BoxView.ColorProperty, "PrimaryColor");
                ItemDivider.SetValue(Grid.RowProperty, 5);
                ItemDivider.SetValue(BoxView.MarginProperty, new Thickness(0, 5, 0, 0));
                ItemDivider.SetValue(Grid.ColumnSpanProperty, 3);
                grid.Children.Add(ItemDivider);

                // The grid is returned as the root view of each row.
                return grid;
            });
        }
	}
}
