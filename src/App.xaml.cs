/*
 * Runs the Prism application: on initialization it loads XAML resources, starts AppCenter
 * analytics and crash reporting, applies the saved theme, sets the chat icon and navigates to the
 * first page. It subscribes to Prism events for login changes, app shortcuts and data-fetch
 * changes, which refresh push tags, open pages and refresh the chat icon. Shiny supplies push
 * registration and a background refresh job; OnStart schedules the job and runs it, while OnResume
 * reapplies theme, resources and push before running it again. Start and resume both compare a
 * build number from the company record with the installed build and may show an update toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism;
using Prism.Unity;
using Prism.Ioc;
using Prism.Events;
using lanvaNix.Views;
using lanvaNix.Helpers;
using lanvaNix.ViewModels;
using Xamarin.Forms;
using Acr.UserDialogs;
using Xamarin.Forms.Xaml;
using lanvaNix.Services;
using lanvaNix.Themes;
using Xamarin.Essentials;
using lanvaNix.Models;
using lanvaNix.Interfaces;
using Shiny;
using Shiny.Push;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Unity;
using Syncfusion.Licensing;
using Shiny.Jobs;

namespace lanvaNix
{
    [XamlFilePath("App.xaml")]
    public partial class App : PrismApplicationBase
    {
        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
        }

        protected override void OnInitialized()
        {
            // InitializeComponent must run before SetupResources, because the ChatIcon resource it
            // edits comes from the XAML.
            InitializeComponent();

            SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY");

            // Tracking has to start here so that VersionTracking.CurrentBuild has a value when
            // CheckNewVersion reads it.
            VersionTracking.Track();
            var appInfo = Container.Resolve<IAppInfo>();
            // The keys are joined into one string such as "ios=K1;android=K2", so a single Start
            // call serves both platforms.
            AppCenter.Start("ios=" + appInfo.AppCenterKey_iOS +
                  ";android=" + appInfo.AppCenterKey_Android,
                  typeof(Analytics), typeof(Crashes));
            
            ThemeHelper.ChangeTheme(Settings.ThemeOption, true);

            SetupResources();

            var courierService = Container.Resolve<LanvaNixService>();
            ShowMainPage(appInfo, courierService);

            var eventAggregator = Container.Resolve<IEventAggregator>();
            eventAggregator.GetEvent<LoginChangedEvent>().Subscribe(OnLoginChagned);
            eventAggregator.GetEvent<AppShortcutActionSelectedEvent>().Subscribe(OnAppShortcutSelected);
            eventAggregator.GetEvent<DataFetchingChangedEvent>().Subscribe(OnDataFetchChanged);

            SetupPush();
        }

        private void OnDataFetchChanged(bool changed)
        {
            SetupResources();
        }

        private void ShowMainPage(IAppInfo appInfo, LanvaNixService courierService)
        {
            // ShowMainPage hands off to NavigateToLogin.
            NavigateToLogin();
        }

        private void OnAppShortcutSelected(string shortCut)
        {
            // Each shortcut is checked on its own. The Recepciones and PreAlertas pages also
            // require Settings.IsLogged, while the calculator and tracking pages open whether or
            // not the user is logged in.
            if (shortCut == AppShortcut.ShowRecepcionesAction && Settings.IsLogged)
            {
                NavigationService.NavigateAsync("NavigationPage/RecepcionesPage");
            }
            if (shortCut == AppShortcut.ShowPreAlertaAction && Settings.IsLogged)
            {
                NavigationService.NavigateAsync("NavigationPage/PreAlertasPage");
            }
            if (shortCut == AppShortcut.ShowCalcultadoraAction)
            {
                NavigationService.NavigateAsync("NavigationPage/CalculadoraPage");
            }
            if (shortCut == AppShortcut.ShowRastreoAction)
            {
                NavigationService.NavigateAsync("NavigationPage/RastreoPage");
            }
        }

        private void OnLoginChagned(bool loggedIn)
        {
            SetupPushTags(loggedIn);
        }

        private async void SetupPush()
        {
            try
            {
                var pm = Shiny.ShinyHost.Resolve<IPushManager>();
                // If requesting access throws, the empty catch below skips tag setup, and startup
                // continues without push.
                await pm.RequestAccess();

                SetupPushTags(Settings.IsLogged);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The fixed base tag is always sent. When logged in, three more tags are built from the
        /// trimmed account name with prefixes U, T and X; for example, account " ab " gives "Uab",
        /// "Tab" and "Xab".
        /// </summary>
        private async void SetupPushTags(bool loggedIn)
        {
            var pm = Shiny.ShinyHost.Resolve<IPushManager>();

            List<string> tags = new List<string>();
            tags.Add("selnedor");
            if (loggedIn)
            {
                var cs = Container.Resolve<LanvaNixService>();
                tags.Add("U" + cs.SysInfo.UserAccount.TrimEnd().TrimStart());
                tags.Add("T" + cs.SysInfo.UserAccount.TrimEnd().TrimStart());
                tags.Add("X" + cs.SysInfo.UserAccount.TrimEnd().TrimStart());
            }
            try
            {
                await pm.TrySetTags(tags.ToArray());
            }
            catch (Exception ex)
            {
                // A failure to set tags is reported to AppCenter and is not thrown.
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Navigates to the saved page under MenuPage, or to Navigation.MainPage when no page is
        /// saved. If that fails, the error is tracked and MainPage is tried once more; a second
        /// failure is rethrown to the caller.
        /// </summary>
        private async Task NavigateToLastOrDefaultPage()
        {
            try
            {
                await NavigationService.NavigateAsync
                        (Settings.LastNavigation == string.Empty
                            ? Navigation.MainPage
                            : "MenuPage/" + Settings.LastNavigation
                        );
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                try
                {
                    await NavigationService.NavigateAsync(Navigation.MainPage);
                }
                catch (Exception ez)
                {
                    throw ez;
                }
            }
        }

        protected override IContainerExtension CreateContainerExtension()
        {
            // Uses the static PrismContainerExtension.Current instance as the application's
            // container.
            return PrismContainerExtension.Current;
        }

        protected override void OnResume()
        {
            // Resume repeats the theme, icon, push and sync steps, so that settings or company
            // data changed while the app was in the background take effect.
            base.OnResume();

            ThemeHelper.ChangeTheme(Settings.ThemeOption, true);

            SetupResources();

            SetupPush();

            DoSync();

            CheckNewVersion();
        }
        
        private void SetupResources()
        {
            // The glyph is only changed when a ChatIcon resource exists and is a FontImageSource;
            // otherwise nothing happens.
            if (this.Resources.ContainsKey("ChatIcon"))
            {
                var chatIcon = Resources["ChatIcon"] as Xamarin.Forms.FontImageSource;
                if (chatIcon != null)
                {
                    var cs = Container.Resolve<LanvaNixService>();
                    var empresa = cs.GetEmpresa();
                    // The icon gets its glyph only when the company has a sales phone number. A
                    // null company or an empty phone leaves the glyph blank.
                    bool visible = (!string.IsNullOrEmpty(empresa?.TelefonoVentas));
                    chatIcon.Glyph = visible ? "\uF232" : "";
                }
            }
        }

        private void CheckNewVersion()
        {
            var cs = Container.Resolve<LanvaNixService>();
            var empresa = cs.GetEmpresa();
            var appInfo = Container.Resolve<IAppInfo>();

            if (empresa != null)
            {
                string currentBuild = VersionTracking.CurrentBuild;

                // The target build is read from empresa.Instagram. When that is empty, it falls
                // back to the current build, so the comparison below never shows the toast.
                string newBuild = string.IsNullOrEmpty(empresa.Instagram) ? currentBuild : empresa.Instagram;

                int currentBuildCode;
                // TryParse leaves 0 on failure. A non-numeric current build therefore counts as 0
                // and any positive target triggers the toast, while a non-numeric target gives 0
                // and never does. For example, current "41" with target "42" shows the toast.
                int.TryParse(currentBuild, out currentBuildCode);

                int newBuildCode;
                int.TryParse(newBuild, out newBuildCode);

                if (newBuildCode > currentBuildCode)
                {
                    var toastConfig = new ToastConfig("Existe una nueva versión disponible, favor actualizar lo antes posible.")
                    {
                        Duration = TimeSpan.FromSeconds(15),
                        BackgroundColor = Color.Black,
                        MessageTextColor = Color.White,
                        Position = ToastPosition.Top
                    };

                    // Every platform other than iOS gets the Play Store URL.
                    string storeUrl = DeviceInfo.Platform == DevicePlatform.iOS ? appInfo.AppStoreUrl : appInfo.PlayStoreUrl;

                    toastConfig.Action = new ToastAction
                    {
                        Text = " Actualizar ",
                        TextColor = Color.Yellow,
                        Action = () => Browser.OpenAsync(storeUrl)
                    };

                    UserDialogs.Instance.Toast(toastConfig);
                }
            }
        }

        private void DoSync()
        {
            var jobManager = Shiny.ShinyHost.Resolve<IJobManager>();
            // The job is started by name, and that name must match the identifier used when
            // SetupSync schedules it.
            jobManager.Run(nameof(BackgroundRefreshJob));
        }

        protected override void OnStart()
        {
            base.OnStart();

            SetupSync();

            DoSync();

            CheckNewVersion();
        }

        private async void SetupSync()
        {
            try
            {
                var jobManager = Shiny.ShinyHost.Resolve<IJobManager>();
                await jobManager.RequestAccess();

                // The job repeats every 30 minutes with any internet connection and a battery that
                // is not low. It does not need charging and is not run while the app is in the
                // foreground.
                var job = new JobInfo(typeof(BackgroundRefreshJob), nameof(BackgroundRefreshJob))
                {
                    BatteryNotLow = true,
                    DeviceCharging = false,
                    RequiredInternetAccess = InternetAccess.Any,
                    Repeat = true,
                    PeriodicTime = TimeSpan.FromMinutes(30),
                    RunOnForeground = false
                };

                await jobManager.Schedule(job);

                var lastDataSync = Settings.LastDataSync;
                // DateTimeOffset.MinValue.Ticks is 0, so this immediate extra run happens only
                // once a positive last-sync value has been stored.
                if (lastDataSync > DateTimeOffset.MinValue.Ticks)
                {
                    await Shiny.ShinyHost.Resolve<IJobManager>().Run(nameof(BackgroundRefreshJob));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
