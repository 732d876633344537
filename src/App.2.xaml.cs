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
using Syncfusion.SfBarcode.XForms;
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

        public App(IPlatformInitializer initializer = null) : base(initializer) { }
        #endregion

        protected override async void OnInitialized()
        {
            // The "First" property acts as a first-run marker. Without it, only the customer
            // profile flow is opened and nothing below runs: no device id, no notifications, no
            // downloads, no job list.
            if (Application.Current.Properties.ContainsKey("First"))
            {
            }
            else
            {
                await NavigationService.NavigateAsync($"WebViewMaster/CustomerProfile/MainView");
                return;
            }
            // The device id is stored again on every start that gets past the first-run check.
            this.SavePropertyValue("IMEINO", Prism.Device.UniqueId);
            AzureNotifications.ProcessPendingNotification();
            try
            {
                if (Prism.Device.IsOnline())
                {
                    var player = DependencyService.Get<IMyPlayer>();

                    // This result only decides which alert title is shown on Android. Both
                    // branches offer the same settings prompt.
                    var player2 = player.MyCheck();
                    if (player2 == true)
                    {
                        if (Prism.Device.RuntimePlatform == "Android")
                        {
                            // Once the "Bkdeny" property exists, the background-location prompt is
                            // never shown again, whatever the permission state.
                            if (Application.Current.Properties.ContainsKey("Bkdeny"))
                            {
                            }

                            else
                            {

                                var player3 = player.GetBackground();
                                if (player3 == true)
                                {

                                }
                                else
                                {

                                    try
                                    {
                                        DependencyService.Get<IShowSettings>();
                                        var res = Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
                                        {
                                            // The alert must run on the main thread. It resolves
                                            // to true when "Go to settings" is tapped and false
                                            // for "No".
                                            return await App.Current.MainPage.DisplayAlert("Already latest", "Please Go to Settings -> Device Storage and permission to set always", "Go to settings", "No");
                                        });
                                        string ress;
                                        ress = await res ? "yes" : "no";

                                        if (ress == "yes")
                                        {

                                            DependencyService.Get<IShowSettings>().ShowSettings();




                                        }

                                        else
                                        {
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Failures of the prompt are only reported to App Center,
                                        // so startup goes on to the reference-data downloads.
                                        Analytics.TrackEvent("ShowBackgroundLocation:" + ex, new System.Collections.Generic.Dictionary<string, string>
                                        {
                                            { "orderlocation", ex.StackTrace.ToString() },
                                            { "orderdelivery", ex.Message },
                                            { "order", ex.InnerException + "_" + ex.Source}
                                        });
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        if (Prism.Device.RuntimePlatform == "Android")
                        {
                            if (Application.Current.Properties.ContainsKey("Bkdeny"))
                            {
                            }

                            else
                            {
                                try
                                {
                                    DependencyService.Get<IShowSettings>();


                                    var res = Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
                                    {
                                        return await App.Current.MainPage.DisplayAlert("Background permission required", "Please Go to Settings -> Device Storage and permission to set always", "Go to settings", "No");
                                    });
                                    string ress;
                                    ress = await res ? "yes" : "no";

                                    if (ress == "yes")
                                    {
                                        DependencyService.Get<IShowSettings>().ShowSettings();
                                    }

                                    else
                                    {


                                    }
                                }
                                catch (Exception ex)
                                {
                                    Analytics.TrackEvent("ShowBackgroundLocation:" + ex, new System.Collections.Generic.Dictionary<string, string>
                                {
                                    { "orderlocation", ex.StackTrace.ToString() },
                                    { "orderdelivery", ex.Message },
                                    { "order", ex.InnerException + "_" + ex.Source}
                                });
                                }

                            }
                        }
                    }

                    // The global master file is the only download awaited inside localserverfile.
                    // The call itself is not awaited, so this line moves on as soon as that method
                    // reaches its first await.
                    var url = string.Format(AppSettings.downloadjsonfiles, Constants.GLOBALMASTER_JSON);
                    localserverfile(url, Constants.GLOBALMASTER_JSON);
                    // The version history is fetched only when the stored online version and the
                    // stored ILCS version differ. Both default to "0", so a fresh install with
                    // neither key set skips this block.
                    if (this.GetPropertyValue(Constants.TBL_ILCSONLINEVERSION, "0") != this.GetPropertyValue(Constants.TBL_ILCSVERSION, "0"))
                    {
                        string onlinever = "0";
                        var Version = string.Format(AppSettings.downloadjsonfiles, Constants.GLOBALVERSIONHISTORY_JSON);
                        byte[] versionBytes = new WebClient().DownloadData(Version);
                        // The last two bytes of the response are dropped before decoding. For a
                        // 100-byte response, 98 bytes become the text. A response shorter than 2
                        // bytes gives a negative count, and the outer catch handles that
                        // exception.
                        string input = Encoding.UTF8.GetString(versionBytes, 0, versionBytes.Length - 2);

                        string VersionFile = LocalService.GetPathForTable(Constants.GLOBALVERSIONHISTORY_JSON);
                        // Any older copy is deleted first, so the file holds only this response.
                        if (File.Exists(VersionFile))
                            File.Delete(VersionFile);
                        File.WriteAllText(VersionFile, input);
                        var data = LocalService.DeserialiseJson<P2GVersionHistoryMaster>(LocalService.FilePath(Constants.GLOBALVERSIONHISTORY_JSON));

                        // When several active ILCS records exist, the last one in the list sets
                        // the version.
                        foreach (var item in data.Records)
                        {
                            if (item.XF_APPLICATION == "ILCS" && item.IS_ACTIVE == "Y")
                            {
                                onlinever = item.VERSION_NO;
                            }
                        }
                        // With no active ILCS record, both stored versions are reset to "0" and
                        // the challenge page opens. All reference-data loading and the job list
                        // are skipped for this start.
                        if (onlinever == "0")
                        {
                            this.SavePropertyValue(Constants.VERSION, "0");
                            this.SavePropertyValue(Constants.TBL_ILCSVERSION, "0");
                            await NavigationService.NavigateAsync($"WebViewMaster/Master/Challenege");

                            return;
                        }
                        // All three keys get the same value, so the comparison above is equal on
                        // the next start and the history is not fetched again.
                        this.SavePropertyValue(Constants.TBL_ILCSONLINEVERSION, onlinever);
                        this.SavePropertyValue(Constants.VERSION, onlinever);
                        this.SavePropertyValue(Constants.TBL_ILCSVERSION, onlinever);

                    }
                    var test = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSDOCUMENTTYPE_JSON);
                    localserverfile(test, Constants.TBL_ILCSDOCUMENTTYPE_JSON);

                    var url2 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSSCANS_JSON);
                    localserverfile(url2, Constants.TBL_ILCSSCANS_JSON);
                    var url3 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSSCANTYPE_JSON);
                    localserverfile(url3, Constants.TBL_ILCSSCANTYPE_JSON);
                    var url4 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSVEHICLECATEGORY_JSON);
                    localserverfile(url4, Constants.TBL_ILCSVEHICLECATEGORY_JSON);



                    var url6 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSCARTON_JSON);
                    localserverfile(url6, Constants.TBL_ILCSCARTON_JSON);
                    var url7 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSNOTETYPE_JSON);
                    localserverfile(url7, Constants.TBL_ILCSNOTETYPE_JSON);
                    var url8 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSPROMOTION_JSON);
                    localserverfile(url8, Constants.TBL_ILCSPROMOTION_JSON);
                    var url9 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_ILCSCOUNTRY_JSON);
                    localserverfile(url9, Constants.TBL_ILCSCOUNTRY_JSON);

                    var url10 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_NBGSERVICETYPE_JSON);
                    localserverfile(url10, Constants.TBL_NBGSERVICETYPE_JSON);




                    var url12 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_MOBMYMASTER_JSON);
                    localserverfile(url12, Constants.TBL_MOBMYMASTER_JSON);
                    var url13 = string.Format(AppSettings.downloadjsonfiles, Constants.TBL_MOBMYSERVICE_JSON);
                    localserverfile(url13, Constants.TBL_MOBMYSERVICE_JSON);



                    var basemasterdata = LocalService.DeserialiseJson<P2GGlobalMaster>(TableDb.GetBasemasterFilePath());
                    var localbasemasterdata = TableDb.GetBasemaster();
                    // Reference tables are seeded only when the local table is empty. Rows already
                    // stored are never refreshed here, even when a newer file was downloaded.
                    if (localbasemasterdata.Count() == 0)
                    {
                        // The insert task is discarded, so the seeding is not finished when
                        // startup navigates on.
                        _ = TableDb.InsertOrReplaceBasemasterDataAsync(basemasterdata.Records);
                    }





                    var nbgservice = LocalService.DeserialiseJson<P2GNBGServiceTypeMaster>(TableDb.GetNBGServiceTypeFilePath());
                    var localnbgservice = TableDb.GetMobNBGServiceType().ToList();
                    if (localnbgservice.Count() == 0)
                    {
                        _ = TableDb.InsertOrReplaceMobNBGServiceType(nbgservice.Records);
                    }



                    var documenttypesdata = LocalService.DeserialiseJson<P2GTblDocumentTypeMaster>(TableDb.GetGlobalDocumentsFilePath());
                    var localdocs = TableDb.GetGlobalDocumenttype().ToList();
                    if (localdocs.Count().Equals(0))
                    {

                        _ = TableDb.InsertOrReplaceDocumenttypeDataAsync(documenttypesdata.Records);
                    }
                    var sessions = TableDb.GetSessions();
                    var scans = LocalService.DeserialiseJson<P2GScansMaster>(TableDb.GetScansFilePath());
                    var localscans = TableDb.GetGlobalScans();
                    if (sessions.Any())
                    {
                        if (!localscans.Any())
                        { _ = TableDb.InsertOrReplaceScansData(scans.Records); }
                    }
                    else
                    {
                        if (!localscans.Any())
                        { _ = TableDb.InsertOrReplaceScansData(scans.Records); }
                    }


                    var scantypes = LocalService.DeserialiseJson<P2GScanTypeMaster>(TableDb.GetScantypeFilePath());

                    var localscantypes = TableDb.GetGlobalScanTypes();
                    if (localscantypes.Count().Equals(0))
                    {
                        _ = TableDb.InsertOrReplaceGlobalScanTypes(scantypes.Records);
                    }



                    var cartonsdata = LocalService.DeserialiseJson<tblCartonMaster>(TableDb.GetCartonImageTypesFilePath());
                    var localcartons = TableDb.GetCartonImageTypes();
                    if (localcartons.Count().Equals(0))
                    {
                        _ = TableDb.InsertOrReplaceCartonTypesDataAsync(cartonsdata.Records);
                    }
                    var notetypesdata = LocalService.DeserialiseJson<P2GTNotetypesMaster>(TableDb.GetNoteTypesFilePath());
                    var localnotetypes = TableDb.GetGLobalNoteTypes();
                    if (localnotetypes.Count().Equals(0))
                    {
                        _ = TableDb.InsertOrReplaceNotetypesDataAsync(notetypesdata.Records);
                    }


                    var promotions = LocalService.DeserialiseJson<P2GPromotionMasters>(TableDb.GetPromotionsFilePath());
                    var localpromotions = TableDb.GetPromotions();
                    if (localpromotions.Count().Equals(0))
                    {


                        _ = TableDb.InsertOrReplacePromotionsDataAsync(promotions.Records);
                    }

                    var countrydata = LocalService.DeserialiseJson<P2GCountryMaster>(TableDb.GetGlobalCountriesFilePath());

                    var localcountries = TableDb.GetGlobalCountries();
                    if (localcountries.Count().Equals(0))
                    {
                        _ = TableDb.InsertOrReplaceDataAsync(countrydata.Records);
                    }
                

                }


                // This is set only when nothing above threw. It is set whether or not the device
                // is online.
                ExistingEnterpriseLicenseKey = AppSettings.TokenID;

            }
            catch (Exception ex)
            {
                Analytics.TrackEvent("ShowBackgroundLocation:" + ex, new System.Collections.Generic.Dictionary<string, string>
                                {
                                    { "orderlocation", ex.StackTrace.ToString() },
                                    { "orderdelivery", ex.Message },
                                    { "order", ex.InnerException + "_" + ex.Source}
                                });
            }
            // This runs after the try block, so the job list opens offline and after a failed
            // download or seed alike.
            string cname = DependencyService.Get<ICustomerName>().CustomerAppName();
       await     NavigationService.NavigateAsync($"{Constants.NAVIGATIONPAGE}/{Constants.COURIERJOBS}");
        }





        /// <summary>
        /// Registers classes required by default by Prism
        /// </summary>
        protected override void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            // The base registration has to run first so that Prism's own services exist before the
            // extra registrations are added.
            base.RegisterRequiredTypes(containerRegistry);

            // Register ILocator as Mapper for parameter to viewmodels
            containerRegistry.Register<ILocator, Mapper.MapperProvider>();

            // One shared log writer instance serves every resolve.
            ILogWriter ilogwriter = new LogWriter();
            containerRegistry.RegisterInstance(ilogwriter);



        }



        /// <summary>
        /// Registers the navigation routes and maps the Views to the ViewModels
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // This name is the first segment of the start-up path to the job list, so renaming it
            // breaks that navigation.
            containerRegistry.RegisterForNavigation<NavigationPage>(Constants.NAVIGATIONPAGE);

            containerRegistry.RegisterForNavigation<TemplatePage, TemplatePageViewModel>();
            containerRegistry.RegisterForNavigation<CertificateView, CertificateViewModel>();
            containerRegistry.RegisterForNavigation<CouriarDetailView, CouriarDetailViewModel>();
            containerRegistry.RegisterForNavigation<CouriarJobView, CouriarJobViewModel>();

            containerRegistry.RegisterForNavigation<ErrorView, ErrorViewModel>();
            containerRegistry.RegisterForNavigation<EshopView, EshopViewModel>();
            containerRegistry.RegisterForNavigation<FailDeliveryView, FailDeliveryViewModel>();

            containerRegistry.RegisterForNavigation<FeedbackView, FeedbackViewModel>();
            containerRegistry.RegisterForNavigation<LoginView, LoginViewModel>();
            containerRegistry.RegisterForNavigation<MyProfileView, MyProfileViewModel>();
            containerRegistry.RegisterForNavigation<PluginSampleView, PluginSampleViewModel>();
            containerRegistry.RegisterForNavigation<ProfileHelpView, ProfileHelpViewModel>();
            containerRegistry.RegisterForNavigation<ReturnDetailView, ReturnDetailViewModel>();
            containerRegistry.RegisterForNavigation<StartView, StartViewModel>();

            containerRegistry.RegisterForNavigation<SuccessDeliveryView, SuccessDeliveryViewModel>();
            containerRegistry.RegisterForNavigation<SyncView, SyncViewModel>();
            containerRegistry.RegisterForNavigation<UpdateLocationView, UpdateLocationViewModel>();
            containerRegistry.RegisterForNavigation<UploadTabsView, UploadTabsViewModel>();
            containerRegistry.RegisterForNavigation<VersionHistoryView, VersionHistoryViewModel>();
            containerRegistry.RegisterForNavigation<VewLocationView, VewLocationViewModel>();
            containerRegistry.RegisterForNavigation<WebViewMasterPage, WebViewMasterViewModel>();
        }

        #region - private methods -

        /// <summary>
        /// Configures the ViewModelLocator used by Prism, registers the component licence
        /// and builds the application resources.
        /// </summary>
        protected override void ConfigureViewModelLocator()
        {
            // The licence is registered before the resources are built and before any page that
            // could use Syncfusion controls is created.
            base.ConfigureViewModelLocator();
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // Application resources are built here rather than from XAML, so they exist before the
            // first navigation.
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
            themeVariables.Add("SystemYellow", Color.FromHex("#5AC8FA"));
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
            chatIcon.Glyph = IconFont.Comments;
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
        /// <summary>
        /// Both flags are static and shared by every call. Their values carry over from the
        /// previous file. Globaldir is true only when this call created the directory.
        /// </summary>
        static bool Globaldir = false;//true if the directory was created
        /// <summary>
        /// This flag is only ever set to false in the code shown.
        /// </summary>
        static bool GlobalFileexist = false;
        public static async Task localserverfile(string url, string filename)
        {



            // The path is treated as a directory, and the file name is appended to it for every
            // download below.
            string path = TableDb.Getpath(filename);
            string localversionnumber = "0";
            // This remote version stays "0" in this method. A download that depends on the version
            // comparison happens only when the local apkversion is something other than "0".
            string versionnumber = "0";
            string localversionnumberfile = TableDb.GetPathForTable(Constants.TBL_ILCSVERSION);
            // When no local version file exists, the local version stays "0".
            if (File.Exists(localversionnumberfile))
            {
                var d2 = LocalService.DeserialiseJson<P2GAppVersion>(TableDb.GetPathForTable(Constants.TBL_ILCSVERSION));


                localversionnumber = d2.apkversion;
            }

            var localcheck = TableDb.CheckifDirectoryExists();

            if (localcheck == false)
            {
                // The directory is created only when the check reports it missing.
                Directory.CreateDirectory(path);


                Globaldir = true;
            }
            else
            {
                Globaldir = false;
            }

            if (Globaldir == false)
            {
                localcheck = File.Exists(path + "/" + filename);
                if (localcheck)
                {
                }
                else
                {
                    GlobalFileexist = false;
                }
            }

            // An empty or null apkversion counts as "0", so it compares equal to the remote
            // default.
            if (string.IsNullOrEmpty(localversionnumber))
            {
                localversionnumber = "0";
            }
            if (string.IsNullOrEmpty(versionnumber))
            {
                versionnumber = "0";
            }

                // The version history file has two branches, one for each state of Globaldir. Both
                // download under the same version condition.
                if (filename.Contains(Constants.GLOBALVERSIONHISTORY_JSON) && new Helpers.NegativeBoolConverter().Convert(Globaldir, null, null, null).Equals(true))
                {
                  
                    if (localversionnumber != versionnumber)
                    {
                        var data = new WebClient();
                        // These are process-wide ServicePointManager settings. Setting them here
                        // also forces GALRIVAN 1.2 and Expect: 100-continue for every later
                        // HttpWebRequest-based connection in the app.
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                        // DownloadFileAsync starts the transfer and returns at once. Completion
                        // and errors are not observed here.
                        data.DownloadFileAsync(new Uri(url), path + "//" + filename);
                    }

                }
                else if (filename.Contains(Constants.GLOBALVERSIONHISTORY_JSON) && new Helpers.NegativeBoolConverter().Convert(Globaldir, null, null, null).Equals(false))
                {
               
                    if (localversionnumber != versionnumber)
                    {
                        var data = new WebClient();
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                        data.DownloadFileAsync(new Uri(url), path + "//" + filename);
                    }
                }
                else if (!filename.Contains(Constants.GLOBALMASTER_JSON) && new Helpers.NegativeBoolConverter().Convert(GlobalFileexist, null, null, null).Equals(true))
                {
                if (localversionnumber != versionnumber)
                {
                    var data = new WebClient();

                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                    data.DownloadFileAsync(new Uri(url), path + "//" + filename);
                }

                }
                else if (filename.Contains(Constants.GLOBALMASTER_JSON))
                {
                    // A new WebClient is created for each download and is not reused.
                    var data = new WebClient();
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                    // This is the only awaited download, so callers that await this method get the
                    // global master file on disk before continuing.
                    await data.DownloadFileTaskAsync(new Uri(url), path + "//" + filename);
                }
                else if (filename.Contains(Constants.TBL_ILCSDOCUMENTTYPE_JSON) || filename.Contains(Constants.TBL_ILCSNOTETYPE_JSON) || filename.Contains(Constants.TBL_ILCSPROMOTION_JSON)
                    || filename.Contains(Constants.TBL_ILCSCARTON_JSON) || filename.Contains(Constants.TBL_ILCSSCANTYPE_JSON) ||
                    filename.Contains(Constants.TBL_ILCSVEHICLECATEGORY_JSON) || filename.Contains(Constants.TBL_ILCSSERVICEDEFAULT_JSON)
                    || filename.Contains(Constants.TBL_ILCSSERVICESTANDARD_JSON) || filename.Contains(Constants.TBL_ILCSORIGINKECAMATAN_JSON) || filename.Contains(Constants.TBL_ILCSNEGARA_JSON)
                   || filename.Contains(Constants.TBL_ILCSSTATE_JSON) || filename.Contains(Constants.TBL_ILCSSTATIONTYPE_JSON)
                    || filename.Contains(Constants.TBL_DBDELETEMASTER_JSON) || filename.Contains(Constants.TBL_MOBMYMASTER_JSON) || filename.Contains(Constants.TBL_MOBMYSERVICE_JSON)
                    || filename.Contains(Constants.TBL_NBGSERVICETYPE_JSON) || filename.Contains(Constants.TBL_ILCSCOUNTRY_JSON) || filename.Contains(Constants.TBL_ILCSSCANS_JSON) && new Helpers.NegativeBoolConverter().Convert(GlobalFileexist, null, null, null).Equals(false))
                {

                    var data = new WebClient();
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                    data.DownloadFileAsync(new Uri(url), path + "//" + filename);

                }
                else if (filename.Contains(Constants.TBL_BASEMASTER_JSON) && new Helpers.NegativeBoolConverter().Convert(Globaldir, null, null, null).Equals(true))
                {

                    var data = new WebClient();
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                    data.DownloadFileAsync(new Uri(url), path + "//" + filename);

                }
                else if (filename.Contains(Constants.TBL_BASEMASTER_JSON) && new Helpers.NegativeBoolConverter().Convert(Globaldir, null, null, null).Equals(false))
                {
                    var data = new WebClient();
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Galrivan12;

                    data.DownloadFileAsync(new Uri(url), path + "//" + filename);
                }

        }
    }
}
