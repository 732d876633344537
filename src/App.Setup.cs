/*
 * Sets up the Prism and Unity application: it registers shared services, maps each navigable page
 * to its view model, and builds the app-wide resource dictionary in code instead of XAML.
 * ConfigureViewModelLocator first runs Prism's base setup, then registers the Syncfusion licence,
 * then calls InitializeComponent. InitializeComponent replaces Resources with a fresh dictionary
 * of colours, glyph strings and sizes, then adds icons and styles to it. Many style setters point
 * at colour keys through DynamicResource, so replacing one of those entries later restyles every
 * element that uses it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Prism;
using Prism.Ioc;
using Prism.Unity;
using lanvaNix.Views;
using lanvaNix.ViewModels;
using lanvaNix.Services;
using Unity;
using Syncfusion.Licensing;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Text;
using System.Diagnostics;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;
using Shiny.Push;
using Shiny.Jobs;
using Shiny.Notifications;
using System.Linq;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace lanvaNix
{
    public partial class App : PrismApplicationBase
    {
        #region - private members -

        public App() : base() { }

        #endregion

        /// <summary>
        /// Registers the navigation routes and maps the Views to the ViewModels
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Singleton registration gives every consumer the same instance for the life of the
            // container.
            containerRegistry.RegisterSingleton<ISyncService, SyncService>();
            // Anything resolving LanvaNixService receives the CourierService implementation.
            containerRegistry.RegisterSingleton<LanvaNixService, CourierService>();
            containerRegistry.RegisterSingleton<Interfaces.ITranslate, Themes.Translate>();

            // NavigationPage is registered so navigation paths can wrap pages in a navigation bar.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MenuPage, MenuPageViewModel>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>();
            containerRegistry.RegisterForNavigation<NoticiaDetallePage, NoticiaDetallePageViewModel>();
            containerRegistry.RegisterForNavigation<RecepcionesPage, RecepcionesPageViewModel>();
            containerRegistry.RegisterForNavigation<PaquetesPage, PaquetesPageViewModel>();
            containerRegistry.RegisterForNavigation<DisponiblesPage, DisponiblesPageViewModel>();
            containerRegistry.RegisterForNavigation<DomiciliosPage, DomiciliosPageViewModel>();
            containerRegistry.RegisterForNavigation<PostAlertasPage, PostAlertasPageViewModel>();
            // This line and the next register the same page and view model under two keys, so
            // navigating to either "PreAlertasPage" or "PostAlertaPage" shows PreAlertaPage bound
            // to PostAlertaPageViewModel.
            containerRegistry.RegisterForNavigation<PreAlertaPage, PostAlertaPageViewModel>("PreAlertasPage");
            containerRegistry.RegisterForNavigation<PreAlertaPage, PostAlertaPageViewModel>("PostAlertaPage");
            containerRegistry.RegisterForNavigation<PerfilPage, PerfilPageViewModel>();
            containerRegistry.RegisterForNavigation<CalculadoraPage, CalculadoraPageViewModel>();
            containerRegistry.RegisterForNavigation<ConsultaHistoricaPage, ConsultaHistoricaPageViewModel>();
            containerRegistry.RegisterForNavigation<EstadoCuentaPage, EstadoCuentaPageViewModel>();
            containerRegistry.RegisterForNavigation<PagoEnLineaPage, PagoEnLineaPageViewModel>();
            containerRegistry.RegisterForNavigation<RastreoPage, RastreoPageViewModel>();
            containerRegistry.RegisterForNavigation<SucursalesPage, SucursalesPageViewModel>();
            containerRegistry.RegisterForNavigation<ServiciosPage, ServiciosPageViewModel>();
            containerRegistry.RegisterForNavigation<PreguntasPage, PreguntasPageViewModel>();
        }

        #region - private methods -

        /// <summary>
        /// Configures the ViewModelLocator used by Prism, registers the component licence
        /// and builds the application resources.
        /// </summary>
        protected override void ConfigureViewModelLocator()
        {
            base.ConfigureViewModelLocator();
            // The Syncfusion licence is registered here so it is in place before any Syncfusion
            // control is built.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // InitializeComponent assigns Resources a whole new dictionary, so any resource added
            // before this call is discarded.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the shared colours, icons and styles of the application.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceDictionary themeVariables = new ResourceDictionary();
            themeVariables.Add("PrimaryColor", Color.FromHex("#007AFF"));
            themeVariables.Add("AccentColor", Color.FromHex("#5AC8FA"));

            themeVariables.Add("WindowBackgroundColor", Color.FromHex("#F5F5F5"));
            themeVariables.Add("WindowForegroundColor", Color.FromHex("#1E2222"));
            themeVariables.Add("TransparentWindowBackgroundColor", Color.FromHex("#98F5F5F5"));

            themeVariables.Add("LoadingBackgroundColor", Color.FromHex("#80000000"));
            themeVariables.Add("LoadingTextColor", Color.White);

            themeVariables.Add("MainTextColor", Color.FromHex("#000000"));
            themeVariables.Add("SecondaryTextColor", Color.FromHex("#828282"));

            themeVariables.Add("PanelColor", Color.FromHex("#007AFF"));
            themeVariables.Add("PanelTextColor", Color.FromHex("#F5F5F5"));

            themeVariables.Add("SystemBlue", Color.FromHex("#007AFF"));
            themeVariables.Add("SystemGreen", Color.FromHex("#34C759"));
            themeVariables.Add("SystemIndigo", Color.FromHex("#5856D6"));
            themeVariables.Add("SystemOrange", Color.FromHex("#FF9500"));
            themeVariables.Add("SystemPink", Color.FromHex("#FF2D55"));
            themeVariables.Add("SystemPurple", Color.FromHex("#AF52DE"));
            themeVariables.Add("SystemRed", Color.FromHex("#FF3B30"));
            themeVariables.Add("SystemTeal", Color.FromHex("#5AC8FA"));
            themeVariables.Add("SystemYellow", Color.FromHex("#FFCC00"));
            themeVariables.Add("SystemGray", Color.FromHex("#8E8E93"));
            themeVariables.Add("SystemGray2", Color.FromHex("#AEAEB2"));
            themeVariables.Add("SystemGray3", Color.FromHex("#C7C7CC"));
            themeVariables.Add("SystemGray4", Color.FromHex("#D1D1D6"));
            themeVariables.Add("SystemGray5", Color.FromHex("#E5E5EA"));
            themeVariables.Add("SystemGray6", Color.FromHex("#F2F2F7"));
            themeVariables.Add("SeparatorColor", Color.FromHex("#757575"));
            themeVariables.Add("OpaqueSeparatorColor", Color.FromHex("#757575"));

            themeVariables.Add("MenuBackgroundStartColor", Color.FromHex("#414141"));
            themeVariables.Add("MenuBackgroundEndColor", Color.FromHex("#414141"));
            themeVariables.Add("MenuTextColor", Color.FromHex("#FFFFFF"));
            themeVariables.Add("MenuSelectedColor", Color.FromHex("#007AFF"));

            themeVariables.Add("BadgeBackgroundColor", Color.FromHex("#FFFFFF"));
            themeVariables.Add("BadgeTextColor", Color.FromHex("#5AC8FA"));

            themeVariables.Add("TabBarBackgroundColor", Color.FromHex("#007AFF"));
            themeVariables.Add("NavBarBackgroundColor", Color.FromHex("#007AFF"));
            themeVariables.Add("NavBarTextColor", Color.FromHex("#F5F5F5"));
            themeVariables.Add("FrameBackgroundColor", Color.FromHex("#FFFFFF"));
            themeVariables.Add("FrameBorderColor", Color.Default);
            themeVariables.Add("EntryBackgroundColor", Color.FromHex("#FFFFFF"));

            themeVariables.Add("RefreshViewBackgroundColor", Color.White);


            themeVariables.Add("IconInfo", "\uF05A");
            themeVariables.Add("IconMenu", "\uF0C9");
            themeVariables.Add("CloseButtonBorderWidth", 0);
            themeVariables.Add("BlogSpan", 1);
            themeVariables.Add("VideoSpan", 1);
            Resources = themeVariables;

            var infoIcon = new FontImageSource() { FontFamily = "FontAwesome" };
            infoIcon.Glyph = (string)Resources["IconInfo"];

            infoIcon.Size = 15;
            infoIcon.SetDynamicResource(FontImageSource.ColorProperty, "PrimaryColor");
            Resources.Add("InfoIcon", infoIcon);

            var menuIcon = new FontImageSource() { FontFamily = "FontAwesome" };
            menuIcon.Glyph = (string)Resources["IconMenu"];
            menuIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
            Resources.Add("MenuIcon", menuIcon);
            var settingsIcon = new FontImageSource() { FontFamily = "FontAwesome" };
            settingsIcon.Glyph = "\uF013";
            settingsIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
            Resources.Add("SettingsIcon", settingsIcon);
            var chatIcon = new FontImageSource() { FontFamily = "FontAwesome" };
            chatIcon.Glyph = Helpers.Icon.Comments;
            chatIcon.Size = 20;
            chatIcon.SetDynamicResource(FontImageSource.ColorProperty, "NavBarTextColor");
            Resources.Add("ChatIcon", chatIcon);
            Xamarin.Forms.Style refreshViewStyle = new Xamarin.Forms.Style(typeof(RefreshView));
            Setter refreshViewBackgroundColorSetter = new Setter() { Property = VisualElement.BackgroundColorProperty };
            refreshViewBackgroundColorSetter.Value = new DynamicResource("RefreshViewBackgroundColor");
            refreshViewStyle.Setters.Add(refreshViewBackgroundColorSetter);
            Setter refreshViewRefreshColorSetter = new Setter() { Property = RefreshView.RefreshColorProperty };
            refreshViewRefreshColorSetter.Value = new DynamicResource("PrimaryColor");
            refreshViewStyle.Setters.Add(refreshViewRefreshColorSetter);
            Resources.Add(refreshViewStyle);

            Xamarin.Forms.Style frameStyle = new Xamarin.Forms.Style(typeof(Frame));
            Setter frameBackgroundColorSetter = new Setter() { Property = VisualElement.BackgroundColorProperty };
            frameBackgroundColorSetter.Value = new DynamicResource("FrameBackgroundColor");
            frameStyle.Setters.Add(frameBackgroundColorSetter);
            Setter frameBorderColorSetter = new Setter() { Property = Frame.BorderColorProperty };
            frameBorderColorSetter.Value = new DynamicResource("FrameBorderColor");
            frameStyle.Setters.Add(frameBorderColorSetter);
            frameStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            frameStyle.Setters.Add(new Setter() { Property = Frame.HasShadowProperty, Value = true });
            Resources.Add("FrameStyle", frameStyle);

            Xamarin.Forms.Style pickerStyle = new Xamarin.Forms.Style(typeof(Picker));
            pickerStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            Setter entryBackgroundColorSetter = new Setter() { Property = VisualElement.BackgroundColorProperty };
            entryBackgroundColorSetter.Value = new DynamicResource("EntryBackgroundColor");
            pickerStyle.Setters.Add(entryBackgroundColorSetter);
            Setter pickerTextColorSetter = new Setter() { Property = Picker.TextColorProperty };
            pickerTextColorSetter.Value = new DynamicResource("PrimaryColor");
            pickerStyle.Setters.Add(pickerTextColorSetter);
            Setter pickerTitleColorSetter = new Setter() { Property = Picker.TitleColorProperty };
            pickerTitleColorSetter.Value = new DynamicResource("SystemGray");
            pickerStyle.Setters.Add(pickerTitleColorSetter);
            Resources.Add("PickerStyle", pickerStyle);

            Xamarin.Forms.Style iconLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            iconLabelStyle.Setters.Add(new Setter() { Property = Label.FontFamilyProperty, Value = "FontAwesome" });
            Resources.Add("IconLabel", iconLabelStyle);

            Xamarin.Forms.Style labelStyle = new Xamarin.Forms.Style(typeof(Label));
            labelStyle.Setters.Add(new Setter() { Property = Label.FontFamilyProperty, Value = "RegularFont" });
            Setter labelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            labelFontColorSetter.Value = new DynamicResource("SecondaryTextColor");
            labelStyle.Setters.Add(labelFontColorSetter);
            Resources.Add(labelStyle);

            Xamarin.Forms.Style bodyLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter bodyLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "RegularFont" };
            bodyLabelStyle.Setters.Add(bodyLabelFontFamilySetter);
            Setter bodyLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Body, typeof(Label)) };
            bodyLabelStyle.Setters.Add(bodyLabelFontSizeSetter);
            Setter bodyLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            bodyLabelFontColorSetter.Value = new DynamicResource("MainTextColor");
            bodyLabelStyle.Setters.Add(bodyLabelFontColorSetter);
            Resources.Add("BodyLabelStyle", bodyLabelStyle);

            Xamarin.Forms.Style largeLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter largeLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
            largeLabelStyle.Setters.Add(largeLabelFontSizeSetter);
            Setter largeLabelFontAttributesSetter = new Setter() { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold };
            largeLabelStyle.Setters.Add(largeLabelFontAttributesSetter);
            Setter largeLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "BoldFont" };
            largeLabelStyle.Setters.Add(largeLabelFontFamilySetter);
            Setter largeLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            largeLabelFontColorSetter.Value = new DynamicResource("MainTextColor");
            largeLabelStyle.Setters.Add(largeLabelFontColorSetter);
            Resources.Add("LargeLabelStyle", largeLabelStyle);

            Xamarin.Forms.Style headerLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter headerLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) };
            headerLabelStyle.Setters.Add(headerLabelFontSizeSetter);
            Setter headerLabelFontAttributesSetter = new Setter() { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold };
            headerLabelStyle.Setters.Add(headerLabelFontAttributesSetter);
            Setter headerLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "BoldFont" };
            headerLabelStyle.Setters.Add(headerLabelFontFamilySetter);
            Setter headerLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            headerLabelFontColorSetter.Value = new DynamicResource("AccentColor");
            headerLabelStyle.Setters.Add(headerLabelFontColorSetter);
            Resources.Add("HeaderLabelStyle", headerLabelStyle);

            Xamarin.Forms.Style mediumLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter mediumLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) };
            mediumLabelStyle.Setters.Add(mediumLabelFontSizeSetter);
            Setter mediumLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "RegularFont" };
            mediumLabelStyle.Setters.Add(mediumLabelFontFamilySetter);
            Setter mediumLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            mediumLabelFontColorSetter.Value = new DynamicResource("MainTextColor");
            mediumLabelStyle.Setters.Add(mediumLabelFontColorSetter);
            Resources.Add("MediumLabelStyle", mediumLabelStyle);

            Xamarin.Forms.Style smallLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter smallLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            smallLabelStyle.Setters.Add(smallLabelFontSizeSetter);
            Setter smallLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "RegularFont" };
            smallLabelStyle.Setters.Add(smallLabelFontFamilySetter);
            Setter smallLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            smallLabelFontColorSetter.Value = new DynamicResource("SecondaryTextColor");
            smallLabelStyle.Setters.Add(smallLabelFontColorSetter);
            Resources.Add("SmallLabelStyle", smallLabelStyle);

            Xamarin.Forms.Style microLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter microLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) };
            microLabelStyle.Setters.Add(microLabelFontSizeSetter);
            Setter microLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "RegularFont" };
            microLabelStyle.Setters.Add(microLabelFontFamilySetter);
            Setter microLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            microLabelFontColorSetter.Value = new DynamicResource("SecondaryTextColor");
            microLabelStyle.Setters.Add(microLabelFontColorSetter);
            Resources.Add("MicroLabelStyle", microLabelStyle);

            Xamarin.Forms.Style dateTimeLabelStyle = new Xamarin.Forms.Style(typeof(Label));
            Setter dateTimeLabelFontSizeSetter = new Setter() { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            dateTimeLabelStyle.Setters.Add(dateTimeLabelFontSizeSetter);
            Setter dateTimeLabelFontFamilySetter = new Setter() { Property = Label.FontFamilyProperty, Value = "RegularFont" };
            dateTimeLabelStyle.Setters.Add(dateTimeLabelFontFamilySetter);
            Setter dateTimeLabelFontColorSetter = new Setter() { Property = Label.TextColorProperty };
            dateTimeLabelFontColorSetter.Value = new DynamicResource("MainTextColor");
            dateTimeLabelStyle.Setters.Add(dateTimeLabelFontColorSetter);
            dateTimeLabelStyle.Setters.Add(new Setter() { Property = Label.LineBreakModeProperty, Value = LineBreakMode.NoWrap });
            Resources.Add("DateTimeLabelStyle", dateTimeLabelStyle);

            Xamarin.Forms.Style normalButtonStyle = new Xamarin.Forms.Style(typeof(Button));
            normalButtonStyle.Setters.Add(new Setter() { Property = Button.FontFamilyProperty, Value = "FontAwesome" });
            Setter normalButtonFontColorSetter = new Setter() { Property = Button.TextColorProperty };
            normalButtonFontColorSetter.Value = new DynamicResource("SystemGray");
            normalButtonStyle.Setters.Add(normalButtonFontColorSetter);
            normalButtonStyle.Setters.Add(new Setter() { Property = Button.BorderColorProperty, Value = Color.Transparent });
            normalButtonStyle.Setters.Add(new Setter() { Property = Button.BackgroundColorProperty, Value = Color.Transparent });
            Resources.Add("MaterialNormalButton", normalButtonStyle);

            Xamarin.Forms.Style materialButtonStyle = new Xamarin.Forms.Style(typeof(Button));
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.FontFamilyProperty, Value = "FontAwesome" });
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.FontSizeProperty, Value = 40d });
            Setter materialButtonFontColorSetter = new Setter() { Property = Button.TextColorProperty };
            materialButtonFontColorSetter.Value = new DynamicResource("SystemGray");
            materialButtonStyle.Setters.Add(materialButtonFontColorSetter);
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.WidthRequestProperty, Value = 65d });
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.HeightRequestProperty, Value = 65d });
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.BorderColorProperty, Value = Color.Transparent });
            materialButtonStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Default });
            materialButtonStyle.Setters.Add(new Setter() { Property = Button.BackgroundColorProperty, Value = Color.Transparent });
            Resources.Add("MaterialButton", materialButtonStyle);

            Xamarin.Forms.Style closeButtonStyle = new Xamarin.Forms.Style(typeof(Button));
            Setter closeButtonBackgroundColorSetter = new Setter() { Property = Button.BackgroundColorProperty };
            closeButtonBackgroundColorSetter.Value = new DynamicResource("FrameBackgroundColor");
            closeButtonStyle.Setters.Add(closeButtonBackgroundColorSetter);
            Setter closeButtonFontSizeSetter = new Setter() { Property = Button.FontSizeProperty, Value = 12d };
            closeButtonStyle.Setters.Add(closeButtonFontSizeSetter);
            Setter closeButtonFontFamilySetter = new Setter() { Property = Button.FontFamilyProperty, Value = "RegularFont" };
            closeButtonStyle.Setters.Add(closeButtonFontFamilySetter);
            Setter closeButtonBorderColorSetter = new Setter() { Property = Button.BorderColorProperty };
            closeButtonBorderColorSetter.Value = new DynamicResource("FrameBorderColor");
            closeButtonStyle.Setters.Add(closeButtonBorderColorSetter);
            Setter closeButtonBorderWidthSetter = new Setter() { Property = Button.BorderWidthProperty };
            closeButtonBorderWidthSetter.Value = new DynamicResource("CloseButtonBorderWidth");
            closeButtonStyle.Setters.Add(closeButtonBorderWidthSetter);
            closeButtonStyle.Setters.Add(new Setter() { Property = Button.CornerRadiusProperty, Value = 20 });
            closeButtonStyle.Setters.Add(new Setter() { Property = Button.HeightRequestProperty, Value = 40d });
            closeButtonStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            Setter closeButtonFontColorSetter = new Setter() { Property = Button.TextColorProperty };
            closeButtonFontColorSetter.Value = new DynamicResource("SystemBlue");
            closeButtonStyle.Setters.Add(closeButtonFontColorSetter);
            Resources.Add("CloseButtonStyle", closeButtonStyle);

            Xamarin.Forms.Style subscribeButtonStyle = new Xamarin.Forms.Style(typeof(Button));
            Setter subscribeButtonBackgroundColorSetter = new Setter() { Property = Button.BackgroundColorProperty };
            subscribeButtonBackgroundColorSetter.Value = new DynamicResource("PrimaryColor");
            subscribeButtonStyle.Setters.Add(subscribeButtonBackgroundColorSetter);
            subscribeButtonStyle.Setters.Add(new Setter() { Property = Button.CornerRadiusProperty, Value = 20 });
            subscribeButtonStyle.Setters.Add(new Setter() { Property = Button.HeightRequestProperty, Value = 40d });
            subscribeButtonStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            subscribeButtonStyle.Setters.Add(new Setter() { Property = Button.TextColorProperty, Value = Color.White });
            subscribeButtonStyle.Setters.Add(new Setter() { Property = Button.PaddingProperty, Value = new Thickness(20, 0) });
            Resources.Add("SubscribeButtonStyle", subscribeButtonStyle);

            Xamarin.Forms.Style editorStyle = new Xamarin.Forms.Style(typeof(Editor));
            editorStyle.Setters.Add(new Setter() { Property = Editor.FontFamilyProperty, Value = "RegularFont" });
            Setter editorPlaceholderColorSetter = new Setter() { Property = Editor.PlaceholderColorProperty };
            editorPlaceholderColorSetter.Value = new DynamicResource("AccentColor");
            editorStyle.Setters.Add(editorPlaceholderColorSetter);
            editorStyle.Setters.Add(new Setter() { Property = Editor.BackgroundColorProperty, Value = Color.Transparent });
            Resources.Add(editorStyle);

            Xamarin.Forms.Style entryStyle = new Xamarin.Forms.Style(typeof(Entry));
            entryStyle.Setters.Add(new Setter() { Property = Entry.FontFamilyProperty, Value = "RegularFont" });
            Setter entryPlaceholderColorSetter = new Setter() { Property = Entry.PlaceholderColorProperty };
            entryPlaceholderColorSetter.Value = new DynamicResource("AccentColor");
            entryStyle.Setters.Add(entryPlaceholderColorSetter);
            Setter entryBackgroundColorSetter2 = new Setter() { Property = Entry.BackgroundColorProperty };
            entryBackgroundColorSetter2.Value = Color.Transparent;
            entryStyle.Setters.Add(entryBackgroundColorSetter2);
            Setter entryTextColorSetter = new Setter() { Property = Entry.TextColorProperty };
            entryTextColorSetter.Value = new DynamicResource("AccentColor");
            entryStyle.Setters.Add(entryTextColorSetter);
            Resources.Add(entryStyle);

            Xamarin.Forms.Style navPageStyle = new Xamarin.Forms.Style(typeof(NavigationPage));
            navPageStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            Setter navPageBackgroundColorSetter = new Setter() { Property = NavigationPage.BarBackgroundColorProperty };
            navPageBackgroundColorSetter.Value = new DynamicResource("NavBarBackgroundColor");
            navPageStyle.Setters.Add(navPageBackgroundColorSetter);
            Setter navPageTextColorSetter = new Setter() { Property = NavigationPage.BarTextColorProperty };
            navPageTextColorSetter.Value = new DynamicResource("NavBarTextColor");
            navPageStyle.Setters.Add(navPageTextColorSetter);
            Resources.Add(navPageStyle);

            Xamarin.Forms.Style tabbedPageStyle = new Xamarin.Forms.Style(typeof(TabbedPage));
            tabbedPageStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            Setter tabBarBackgroundColorSetter = new Setter() { Property = TabbedPage.BarBackgroundColorProperty };
            tabBarBackgroundColorSetter.Value = new DynamicResource("TabBarBackgroundColor");
            tabbedPageStyle.Setters.Add(tabBarBackgroundColorSetter);
            Setter tabBarTextColorSetter = new Setter() { Property = TabbedPage.BarTextColorProperty };
            tabBarTextColorSetter.Value = new DynamicResource("NavBarTextColor");
            tabbedPageStyle.Setters.Add(tabBarTextColorSetter);
            Resources.Add(tabbedPageStyle);

            Xamarin.Forms.Style contentPageStyle = new Xamarin.Forms.Style(typeof(ContentPage));
            contentPageStyle.Setters.Add(new Setter() { Property = VisualElement.VisualProperty, Value = VisualMarker.Material });
            Resources.Add(contentPageStyle);
        }
        #endregion
    }
}
