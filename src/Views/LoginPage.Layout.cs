using Syncfusion.XForms.EffectsView;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using iOSPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace lanvaNix.Views
{
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Also registered as "bgImage" in the page's name scope.
        /// </summary>
        private Image bgImage;

        private void InitializeComponent()
        {
            FontImageSource CreateIcon(string glyph)
            {
                var icon = new FontImageSource
                {
                    FontFamily = "FontAwesome",
                    Glyph = glyph,
                    Size = 16d
                };
                icon.SetDynamicResource(FontImageSource.ColorProperty, "PanelTextColor");
                return icon;
            }

            Button CreateMenuButton(string text, string commandPath, string glyph, int row, int column)
            {
                var button = new Button
                {
                    Text = text,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Visual = VisualMarker.Default,
                    ImageSource = CreateIcon(glyph)
                };
                Grid.SetRow(button, row);
                Grid.SetColumn(button, column);
                button.SetDynamicResource(VisualElement.BackgroundColorProperty, "PanelColor");
                button.SetDynamicResource(Button.TextColorProperty, "PanelTextColor");
                button.SetBinding(Button.CommandProperty, "" + commandPath);
                return button;
            }

            BoxView CreateSeparator(int row)
            {
                var separator = new BoxView
                {
                    HeightRequest = 20d,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 1d
                };
                Grid.SetRow(separator, row);
                Grid.SetColumn(separator, 1);
                separator.SetDynamicResource(BoxView.ColorProperty, "PrimaryColor");
                return separator;
            }

            var backgroundImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                InputTransparent = true
            };

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("bgImage", backgroundImage);
            if (backgroundImage.StyleId == null)
            {
                backgroundImage.StyleId = "bgImage";
            }
            bgImage = backgroundImage;

            this.SetBinding(Page.TitleProperty, "Title");
            SetValue(iOSPage.UseSafeAreaProperty, true);
            SetDynamicResource(VisualElement.BackgroundColorProperty, "WindowBackgroundColor");
            this.SetBinding(Page.IsBusyProperty, "IsBusy");
            NavigationPage.SetHasNavigationBar(this, false);
            Visual = VisualMarker.Material;

            backgroundImage.SetBinding(VisualElement.OpacityProperty, "BackgroundImageOpacity");

            var logo = new Image
            {
                HeightRequest = 150d,
                WidthRequest = 150d
            };
            logo.SetBinding(Image.SourceProperty, "CourierLogo");

            var logoEffects = new SfEffectsView
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = 150d,
                WidthRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                IsClippedToBounds = true,
                Content = logo
            };
            logoEffects.SetBinding(SfEffectsView.CornerRadiusProperty, "LogoRadious");

            var welcomeLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Bienvenido"
            };
            welcomeLabel.SetDynamicResource(VisualElement.StyleProperty, "LargeLabelStyle");
            welcomeLabel.SetDynamicResource(Label.TextColorProperty, "AccentColor");

            var menuGrid = new Grid
            {
                Margin = new Thickness(0d, 5d, 0d, 0d),
                ColumnSpacing = 2d
            };
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6d, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4d, GridUnitType.Star) });
            menuGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            menuGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            menuGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            menuGrid.Children.Add(CreateMenuButton("Rastrear Paquete", "ShowRastreoCommand", Helpers.Icon.FABarcode, 0, 0));
            menuGrid.Children.Add(CreateSeparator(0));
            menuGrid.Children.Add(CreateMenuButton("Sucursales", "ShowSucursalesCommand", Helpers.Icon.FABuildingO, 0, 2));
            menuGrid.Children.Add(CreateMenuButton("Calcular Envío", "ShowCalculatorCommand", Helpers.Icon.FACalculator, 1, 0));
            menuGrid.Children.Add(CreateSeparator(1));
            menuGrid.Children.Add(CreateMenuButton("Servicios", "ShowServiciosCommand", Helpers.Icon.FAHandshakeO, 1, 2));
            menuGrid.Children.Add(CreateMenuButton("Solicitar Cuenta", "CreateAccountCommand", "\uF234", 2, 0));
            menuGrid.Children.Add(CreateSeparator(2));
            menuGrid.Children.Add(CreateMenuButton("Inicio", "LoginAsGuestCommand", "\uF1EA", 2, 2));

            var menuLayout = new StackLayout
            {
                Margin = new Thickness(0d, 10d),
                Spacing = 5d
            };
            menuLayout.SetBinding(VisualElement.IsVisibleProperty, "IsNotBusy");
            menuLayout.Children.Add(menuGrid);

            var instructionsLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Para acceder favor indicar su usuario y contraseña."
            };
            instructionsLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");

            var accountEntry = new Entry
            {
                Placeholder = "Número de cuenta",
                Visual = VisualMarker.Default
            };
            accountEntry.SetBinding(Entry.TextProperty, "Cuenta");

            var accountInput = new SfTextInputLayout
            {
                ContainerType = ContainerType.Filled,
                Hint = "Usuario",
                IsHintAlwaysFloated = true,
                ShowHelperText = false,
                InputView = accountEntry
            };
            accountInput.SetDynamicResource(SfTextInputLayout.FocusedColorProperty, "PrimaryColor");
            accountInput.SetDynamicResource(SfTextInputLayout.UnfocusedColorProperty, "SecondaryTextColor");

            var passwordEntry = new Entry
            {
                IsPassword = true,
                Placeholder = "Clave de acceso",
                Visual = VisualMarker.Default
            };
            passwordEntry.SetBinding(Entry.TextProperty, "Clave");

            var passwordInput = new SfTextInputLayout
            {
                ContainerType = ContainerType.Filled,
                EnablePasswordVisibilityToggle = true,
                Hint = "Contraseña",
                IsHintAlwaysFloated = true,
                ShowHelperText = false,
                InputView = passwordEntry
            };
            passwordInput.SetDynamicResource(SfTextInputLayout.FocusedColorProperty, "PrimaryColor");
            passwordInput.SetDynamicResource(SfTextInputLayout.UnfocusedColorProperty, "SecondaryTextColor");

            var loginButton = new Button
            {
                Text = "Iniciar Sesión"
            };
            loginButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "PanelColor");
            loginButton.SetDynamicResource(Button.TextColorProperty, "PanelTextColor");
            loginButton.SetBinding(Button.CommandProperty, "LoginCommand");
            loginButton.SetBinding(VisualElement.IsVisibleProperty, "IsNotBusy");

            var rememberPasswordButton = new Button
            {
                Text = "Recordar Contraseña",
                Visual = VisualMarker.Default
            };
            rememberPasswordButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "PanelColor");
            rememberPasswordButton.SetDynamicResource(Button.TextColorProperty, "PanelTextColor");
            rememberPasswordButton.SetBinding(Button.CommandProperty, "RememberPasswordCommand");
            rememberPasswordButton.SetBinding(VisualElement.IsVisibleProperty, "IsNotBusy");

            var loginLayout = new StackLayout
            {
                Margin = new Thickness(0d, 15d),
                Spacing = 15d
            };
            loginLayout.Children.Add(accountInput);
            loginLayout.Children.Add(passwordInput);
            loginLayout.Children.Add(loginButton);
            loginLayout.Children.Add(rememberPasswordButton);

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "PrimaryColor");

            var contentLayout = new StackLayout
            {
                Padding = new Thickness(10d),
                Spacing = 5d
            };
            contentLayout.Children.Add(logoEffects);
            contentLayout.Children.Add(welcomeLabel);
            contentLayout.Children.Add(menuLayout);
            contentLayout.Children.Add(instructionsLabel);
            contentLayout.Children.Add(loginLayout);
            contentLayout.Children.Add(busyIndicator);

            var scrollView = new ScrollView
            {
                Content = contentLayout
            };

            var panel = new PancakeView
            {
                Margin = new Thickness(20d),
                BackgroundColor = Color.Transparent,
                BorderThickness = 0f,
                CornerRadius = new CornerRadius(6d),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = scrollView
            };
            panel.SetDynamicResource(PancakeView.BorderColorProperty, "PrimaryColor");

            var rootGrid = new Grid();
            rootGrid.Children.Add(backgroundImage);
            rootGrid.Children.Add(panel);

            Content = rootGrid;
        }
    }
}
