/*
 * Builds the page in code: toolbar items, action buttons and loading overlays sharing the top row,
 * the multi-select reception list in the middle, and last-sync text at the bottom, all bound to
 * the binding context.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
	public partial class DisponiblesPage : ContentPage
	{
		private Syncfusion.ListView.XForms.SfListView listView;

		/// <summary>
		/// The list's header: cantidad, total y pagar (DisponiblesHeader).
		/// </summary>
		private sealed class HeaderTemplateLoader
		{
			internal object LoadDataTemplate() => new DisponiblesHeader();
		}

		/// <summary>
		/// One row per available reception (CreateFacturaCell).
		/// </summary>
		private sealed class ItemTemplateLoader
		{
			/// <summary>
			/// Must be set before the list builds any row, because LoadDataTemplate calls
			/// CreateFacturaCell on it; InitializeComponent sets it before assigning ItemTemplate.
			/// </summary>
			internal DisponiblesPage root;

			internal object LoadDataTemplate() => root.CreateFacturaCell();
		}

		private void InitializeComponent()
		{
			this.SetBinding(Page.TitleProperty, "Title");
			this.SetBinding(Page.IsBusyProperty, "IsBusy");
			SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
			this.SetDynamicResource(VisualElement.BackgroundColorProperty, "WindowBackgroundColor");
			Visual = VisualMarker.Material;

			FontImageSource refreshIcon = new FontImageSource();
			refreshIcon.FontFamily = "FontAwesome";
			refreshIcon.Size = 20.0;
			refreshIcon.Glyph = "\uF021";
			refreshIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
			ToolbarItem refreshItem = new ToolbarItem();
			refreshItem.SetBinding(MenuItem.CommandProperty, "ForceRefreshCommand");
			refreshItem.IconImageSource = refreshIcon;
			ToolbarItems.Add(refreshItem);

			FontImageSource profileIcon = new FontImageSource();
			profileIcon.FontFamily = "FontAwesome";
			profileIcon.Size = 20.0;
			profileIcon.Glyph = "\uF2BC";
			profileIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
			ToolbarItem profileItem = new ToolbarItem();
			profileItem.SetBinding(MenuItem.CommandProperty, "ShowProfileCommand");
			profileItem.IconImageSource = profileIcon;
			ToolbarItems.Add(profileItem);

			ToolbarItem chatItem = new ToolbarItem();
			chatItem.SetBinding(MenuItem.CommandProperty, "OpenChatCommand");
			chatItem.SetDynamicResource(MenuItem.IconImageSourceProperty, "ChatIcon");
			ToolbarItems.Add(chatItem);

			Grid mainGrid = new Grid();
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			Grid actionsGrid = new Grid();
			actionsGrid.SetBinding(VisualElement.IsVisibleProperty, "IsNotGALRIVAN");
			actionsGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavBarBackgroundColor");
			actionsGrid.Padding = new Thickness(10.0, 5.0, 10.0, 5.0);
			actionsGrid.HeightRequest = 40.0;
			ColumnDefinition retiroColumn = new ColumnDefinition();
			retiroColumn.SetBinding(ColumnDefinition.WidthProperty, "NotificarWidth");
			actionsGrid.ColumnDefinitions.Add(retiroColumn);
			ColumnDefinition pagarColumn = new ColumnDefinition();
			pagarColumn.SetBinding(ColumnDefinition.WidthProperty, "PagarWidth");
			actionsGrid.ColumnDefinitions.Add(pagarColumn);
			ColumnDefinition domicilioColumn = new ColumnDefinition();
			domicilioColumn.SetBinding(ColumnDefinition.WidthProperty, "DomicilioWidth");
			actionsGrid.ColumnDefinitions.Add(domicilioColumn);

			Button retiroButton = new Button();
			retiroButton.SetDynamicResource(Button.BorderColorProperty, "NavBarTextColor");
			retiroButton.SetBinding(VisualElement.IsVisibleProperty, "NotificarEnabled");
			retiroButton.BorderWidth = 1.0;
			retiroButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavBarBackgroundColor");
			retiroButton.SetDynamicResource(Button.TextColorProperty, "NavBarTextColor");
			retiroButton.SetBinding(Button.CommandProperty, "NotificaRetiroCommand");
			retiroButton.Text = "Retiro";
			actionsGrid.Children.Add(retiroButton);

			Button pagarButton = new Button();
			pagarButton.SetDynamicResource(Button.BorderColorProperty, "NavBarTextColor");
			pagarButton.SetBinding(VisualElement.IsVisibleProperty, "PagarEnabled");
			pagarButton.BorderWidth = 1.0;
			pagarButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavBarBackgroundColor");
			pagarButton.SetDynamicResource(Button.TextColorProperty, "NavBarTextColor");
			pagarButton.SetBinding(Button.CommandProperty, "PagarCommand");
			pagarButton.Text = "Pagar";
			Grid.SetColumn(pagarButton, 1);
			actionsGrid.Children.Add(pagarButton);

			Button domicilioButton = new Button();
			domicilioButton.SetDynamicResource(Button.BorderColorProperty, "NavBarTextColor");
			domicilioButton.SetBinding(VisualElement.IsVisibleProperty, "DomicilioEnabled");
			domicilioButton.BorderWidth = 1.0;
			domicilioButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavBarBackgroundColor");
			domicilioButton.SetDynamicResource(Button.TextColorProperty, "NavBarTextColor");
			domicilioButton.SetBinding(Button.CommandProperty, "SolicitarDomicilioCommand");
			domicilioButton.Text = "Domicilio";
			Grid.SetColumn(domicilioButton, 2);
			actionsGrid.Children.Add(domicilioButton);

			mainGrid.Children.Add(actionsGrid);

			Grid refreshingOuterGrid = new Grid();
			Grid.SetRow(refreshingOuterGrid, 0);
			refreshingOuterGrid.SetBinding(VisualElement.IsVisibleProperty, "IsNotGALRIVAN");
			Grid refreshingGrid = new Grid();
			Grid.SetRow(refreshingGrid, 0);
			refreshingGrid.SetBinding(VisualElement.IsVisibleProperty, "IsRefreshing");
			refreshingGrid.BackgroundColor = (Color)Application.Current.Resources["WindowBackgroundColor"];
			ActivityIndicator refreshingIndicator = new ActivityIndicator();
			refreshingIndicator.HeightRequest = 40.0;
			refreshingIndicator.WidthRequest = 40.0;
			refreshingIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "PrimaryColor");
			refreshingIndicator.Margin = new Thickness(0.0, 10.0);
			refreshingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsRefreshing");
			refreshingGrid.Children.Add(refreshingIndicator);
			refreshingOuterGrid.Children.Add(refreshingGrid);
			mainGrid.Children.Add(refreshingOuterGrid);

			Grid busyOuterGrid = new Grid();
			Grid.SetRow(busyOuterGrid, 0);
			busyOuterGrid.SetBinding(VisualElement.IsVisibleProperty, "IsGALRIVAN");
			Grid busyGrid = new Grid();
			Grid.SetRow(busyGrid, 0);
			busyGrid.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
			busyGrid.BackgroundColor = (Color)Application.Current.Resources["WindowBackgroundColor"];
			ActivityIndicator busyIndicator = new ActivityIndicator();
			busyIndicator.HeightRequest = 40.0;
			busyIndicator.WidthRequest = 40.0;
			busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "PrimaryColor");
			busyIndicator.Margin = new Thickness(0.0, 10.0);
			busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
			busyGrid.Children.Add(busyIndicator);
			busyOuterGrid.Children.Add(busyGrid);
			mainGrid.Children.Add(busyOuterGrid);

			Frame frame = new Frame();
			frame.HasShadow = false;
			frame.Padding = new Thickness(0.0);
			frame.BackgroundColor = Color.Transparent;
			Grid.SetRow(frame, 1);
			frame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");
			frame.CornerRadius = 6f;
			frame.Margin = new Thickness(10.0);

			listView = new Syncfusion.ListView.XForms.SfListView();
			listView.StyleId = "listView";
			listView.SelectionBackgroundColor = Color.Silver;
			listView.SetBinding(Syncfusion.ListView.XForms.SfListView.ItemsSourceProperty, "Disponibles");
			listView.SetBinding(Syncfusion.ListView.XForms.SfListView.IsBusyProperty, "IsRefreshing");
			listView.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;
			listView.SetBinding(Syncfusion.ListView.XForms.SfListView.TapCommandProperty, "ItemTappedCommand");
			listView.AutoFitMode = Syncfusion.ListView.XForms.AutoFitMode.DynamicHeight;

			HeaderTemplateLoader headerTemplateLoader = new HeaderTemplateLoader();
			DataTemplate headerTemplate = new DataTemplate(headerTemplateLoader.LoadDataTemplate);
			listView.HeaderTemplate = headerTemplate;

			ItemTemplateLoader itemTemplateLoader = new ItemTemplateLoader();
			DataTemplate itemTemplate = new DataTemplate(itemTemplateLoader.LoadDataTemplate);
			itemTemplateLoader.root = this;
			listView.ItemTemplate = itemTemplate;

			frame.Content = listView;
			mainGrid.Children.Add(frame);

			Label lastSyncLabel = new Label();
			Grid.SetRow(lastSyncLabel, 2);
			if (Device.RuntimePlatform == Device.Android)
			{
				lastSyncLabel.Margin = new Thickness(0.0, 0.0, 0.0, 10.0);
			}
			lastSyncLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
			lastSyncLabel.SetBinding(Label.TextProperty, "SysInfo.LastCourierSyncString", stringFormat: "Al: {0}");
			lastSyncLabel.FontAttributes = FontAttributes.Bold;
			lastSyncLabel.TextColor = (Color)Application.Current.Resources["SystemGray"];
			lastSyncLabel.HorizontalTextAlignment = TextAlignment.Center;
			mainGrid.Children.Add(lastSyncLabel);

			Content = mainGrid;
		}
	}
}
