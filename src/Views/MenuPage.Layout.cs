/*
 * Builds the menu's master page in code. It registers the converters and item templates in the
 * page resources, then assembles a header grid bound to user info with a busy indicator, and a
 * list bound to MenuItems that picks each item's template through the selector. OnAppearing
 * restyles the busy indicator, so it relies on InitializeComponent having already created it.
 */
using lanvaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lanvaNix.Models;
using lanvaNix.Helpers;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.XForms.AvatarView;
using Syncfusion.XForms.EffectsView;

namespace lanvaNix.Views
{
    public partial class MenuPage : MasterDetailPage
    {

        private SfEffectsView ivFoto;
        /// <summary>
        /// Assigned in InitializeComponent; SetupBusyIndicator dereferences it, so it stays null
        /// until then.
        /// </summary>
        private SfBusyIndicator busyindicator;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.SetupBusyIndicator();
        }

        private void SetupBusyIndicator()
        {
            this.busyindicator.Title = "Por favor espere un momento...";
            this.busyindicator.TextColor = Color.Red;
            this.busyindicator.AnimationType = Syncfusion.SfBusyIndicator.XForms.AnimationTypes.Print;
        }

        private void InitializeComponent()
        {
            var resources = Resources;
            var menuContent = new ContentPage { Resources = resources };
            var menuNavigation = new NavigationPage(menuContent);

            resources.Add("menuColor", new MenuItemToColorConverter());
            resources.Add("badgeColor", new BadgeToColorConverter());
            resources.Add("boolInvert", new BooleanInvertConverter());

            var regularTemplate = CreateMenuItemTemplate();
            resources.Add("regularTemplate", regularTemplate);

            var imageTemplate = new DataTemplate(CreateMenuItemCell);
            resources.Add("imageTemplate", imageTemplate);

            var badgedTemplate = new DataTemplate(CreateBadgedMenuItemCell);
            resources.Add("badgedTemplate", badgedTemplate);

            var separatorTemplate = CreateSeparatorTemplate();
            resources.Add("separatorTemplate", separatorTemplate);

            var menuTemplateSelector = new MenuItemTemplateSelector
            {
                ImageTemplate = imageTemplate,
                BadgedTemplate = badgedTemplate,
                RegularTemplate = regularTemplate,
                SeparatorTemplate = separatorTemplate
            };
            resources.Add("menuDataTemplateSelector", menuTemplateSelector);

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            Visual = VisualMarker.Material;
            menuNavigation.Title = "Menu";
            menuContent.Title = "Menu";
            menuContent.SetDynamicResource(VisualElement.BackgroundColorProperty, "WindowBackgroundColor");

            var headerGrid = new Grid
            {
                Padding = new Thickness(10),
                RowSpacing = 5,
                ColumnSpacing = 3,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(60) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            headerGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "PanelColor");

            var loginIcon = new Label
            {
                FontFamily = "FontAwesome",
                Text = "\uF2BD",
                FontSize = 40
            };
            loginIcon.SetBinding(VisualElement.IsVisibleProperty, "SysInfo.IsNotLogged");
            loginIcon.SetDynamicResource(Label.TextColorProperty, "PanelTextColor");
            headerGrid.Children.Add(loginIcon);

            var avatar = new SfAvatarView
            {
                ContentType = ContentType.Default,
                InitialsType = InitialsType.DoubleCharacter,
                HorizontalOptions = LayoutOptions.Start,
                BorderWidth = 0,
                WidthRequest = 40,
                FontAttributes = FontAttributes.Bold,
                HeightRequest = 40,
                CornerRadius = new Thickness(20)
            };
            avatar.SetBinding(SfAvatarView.AvatarNameProperty, "SysInfo.UserName");
            avatar.SetDynamicResource(SfAvatarView.InitialsColorProperty, "PanelColor");
            avatar.SetBinding(VisualElement.IsVisibleProperty, "ShowAvatar");
            avatar.SetDynamicResource(SfAvatarView.BackgroundColorProperty, "PanelTextColor");
            headerGrid.Children.Add(avatar);

            var photo = new Image { Aspect = Aspect.AspectFill };
            photo.SetBinding(Image.SourceProperty, "SysInfo.UserPhotoUrl");
            ivFoto = new SfEffectsView
            {
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 40,
                HeightRequest = 40,
                IsClippedToBounds = true,
                BackgroundColor = Color.Transparent,
                CornerRadius = new Thickness(20),
                Content = photo
            };
            ivFoto.SetBinding(VisualElement.IsVisibleProperty, "ShowPhoto");
            headerGrid.Children.Add(ivFoto);

            var versionLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalTextAlignment = TextAlignment.End
            };
            versionLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
            versionLabel.SetDynamicResource(Label.TextColorProperty, "PanelTextColor");
            versionLabel.SetBinding(Label.TextProperty, "VersionInfo", stringFormat: "v.{0}");
            Grid.SetColumnSpan(versionLabel, 2);
            headerGrid.Children.Add(versionLabel);

            headerGrid.Children.Add(CreateUserLabel("MediumLabelStyle", "SysInfo.UserName", 1));
            headerGrid.Children.Add(CreateUserLabel("MediumLabelStyle", "SysInfo.UserAccount", 2));
            headerGrid.Children.Add(CreateUserLabel("SmallLabelStyle", "SysInfo.UserSucursal", 3));

            var settingsButton = new ImageButton
            {
                Source = (ImageSource)Application.Current.Resources["SettingsIcon"],
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20
            };
            settingsButton.SetBinding(ImageButton.CommandProperty, "LoginOptionsCommand");
            Grid.SetRow(settingsButton, 1);
            Grid.SetRowSpan(settingsButton, 3);
            Grid.SetColumn(settingsButton, 1);
            headerGrid.Children.Add(settingsButton);

            busyindicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Print,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ViewBoxHeight = 40,
                HeightRequest = 40
            };
            Grid.SetColumnSpan(busyindicator, 2);
            busyindicator.SetDynamicResource(VisualElement.BackgroundColorProperty, "PanelColor");
            busyindicator.SetBinding(VisualElement.IsVisibleProperty, "IsRefreshing");
            busyindicator.SetBinding(SfBusyIndicator.IsBusyProperty, "IsRefreshing");
            busyindicator.SetDynamicResource(SfBusyIndicator.TextColorProperty, "PanelTextColor");
            headerGrid.Children.Add(busyindicator);

            var headerEffects = new SfEffectsView
            {
                TouchDownEffects = SfEffects.Scale,
                AutoResetEffect = AutoResetEffects.Ripple,
                Content = headerGrid
            };
            headerEffects.SetBinding(SfEffectsView.TouchUpCommandProperty, "LoginOptionsCommand");

            var menuList = new SfListView
            {
                ItemTemplate = menuTemplateSelector,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Single,
                BackgroundColor = Color.Transparent,
                AutoFitMode = AutoFitMode.DynamicHeight
            };
            menuList.SetBinding(SfListView.TapCommandProperty, "MenuItemTapped");
            menuList.SetBinding(SfListView.ItemsSourceProperty, "MenuItems");

            var menuPanel = new Xamarin.Forms.PancakeView.PancakeView { Content = menuList };
            menuPanel.SetDynamicResource(VisualElement.BackgroundColorProperty, "MenuBackgroundStartColor");

            menuContent.Content = new StackLayout
            {
                Spacing = 0,
                Children = { headerEffects, menuPanel }
            };

            var menuIcon = new FontImageSource
            {
                FontFamily = "FontAwesome",
                Size = 20,
                Glyph = (string)Application.Current.Resources["IconMenu"]
            };
            menuIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
            menuNavigation.IconImageSource = menuIcon;

            Master = menuNavigation;
        }

        /// <summary>
        /// Header labels show only when logged in and sit in column 0 at the given row.
        /// </summary>
        private static Label CreateUserLabel(string styleKey, string textPath, int row)
        {
            var label = new Label { LineBreakMode = LineBreakMode.NoWrap };
            label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
            label.SetBinding(VisualElement.IsVisibleProperty, "SysInfo.IsLogged");
            label.SetDynamicResource(Label.TextColorProperty, "PanelTextColor");
            label.SetBinding(Label.TextProperty, textPath);
            Grid.SetRow(label, row);
            return label;
        }
    }
}
