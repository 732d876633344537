/*
 * Builds and maintains the side menu. BuildMenu fills MenuItems from SysInfo flags and the
 * injected IAppInfo, and it runs again whenever MenuNeedsRebuildEvent is published. When
 * DataFetchingChangedEvent reports that fetching has ended, the count badges are refreshed. A tap
 * marks exactly one item selected, logs an analytics event, navigates, and stores the path as the
 * last navigation. The account button opens a login or an action sheet with carnet, logout and
 * theme choices, and the header switches between photo and avatar as the profile photo changes.
 */
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using lanvaNix.Services;
using lanvaNix.Themes;
using lanvaNix.Views;
using Microsoft.AppCenter.Analytics;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;

namespace lanvaNix.ViewModels
{
    public class MenuPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The field named _ holds the translator. Every menu title passes through its _ method.
        /// </summary>
        private readonly ITranslate _;
        public MenuPageViewModel(
            LanvaNixService courierService,
            INavigationService navigationService,
            IEventAggregator eventAggregator,
            IAppInfo appInfo,
            ITranslate translate,
            IPageDialogService pageDialogService
        ) : base(courierService, navigationService, eventAggregator, pageDialogService)
        {
            // This reads the static Xamarin.Essentials AppInfo. The AppInfo property set on the
            // next line is the injected IAppInfo instead.
            VersionInfo = Xamarin.Essentials.AppInfo.VersionString;
            AppInfo = appInfo;
            // When logged in, exactly one of avatar and photo is shown, depending on whether a
            // photo URL exists. When logged out, both are false.
            ShowAvatar = SysInfo.IsLogged && string.IsNullOrEmpty(SysInfo.UserPhotoUrl);
            ShowPhoto = SysInfo.IsLogged && !string.IsNullOrEmpty(SysInfo.UserPhotoUrl);
            this._ = translate;

            // BuildMenu reads both _ and AppInfo, so it must run after they are assigned above.
            BuildMenu();

            // Las opciones de la empresa cambiaron: reconstruir el menú.
            eventAggegator.GetEvent<MenuNeedsRebuildEvent>().Subscribe(BuildMenu);

            // La foto del encabezado sigue a la del perfil.
            SysInfo.PropertyChanged += SysInfo_PropertyChanged;

            LoginOptionsCommand = new DelegateCommand(ShowLoginOptions);
            MenuItemTapped = new DelegateCommand<object>(OnMenuItemTapped);

            // IsRefreshing mirrors the fetching flag. Badges are refreshed only when a fetch
            // reports false, meaning it has finished.
            eventAggegator.GetEvent<DataFetchingChangedEvent>()
                        .Subscribe((fetching) => {
                            // Actualizar Badges
                            IsRefreshing = fetching;
                            if (!IsRefreshing) {
                                RefreshMenuBadges();
                            }
                        });
        }

        private void OnMenuItemTapped(object ea)
        {
            var tapEvent = ea as Syncfusion.ListView.XForms.ItemTappedEventArgs;

            if (tapEvent?.ItemData is AppMenuItem sel) {
                // Quitar la selección anterior
                var current = MenuItems.FirstOrDefault(m => m.IsSelected);
                if (current != null) {
                    current.IsSelected = false;
                }
                sel.IsSelected = true;
                HandleMenuItem(sel);
            }
        }

        private async void HandleMenuItem(AppMenuItem menuItemSelected)
        {
            try {

                // Crear nombre para Event-Analytics
                var pageEventName = AppInfo.MetricsID + "_" + menuItemSelected.Titulo.ToUpper().Replace("-", "_").Replace(" ", "_").TrimStart().TrimEnd();
                Analytics.TrackEvent(pageEventName);

                // LastNavigation is saved only after the navigation completes without throwing.
                await navigationService.NavigateAsync(menuItemSelected.Path);

                // Guarda la ultima ruta 
                Settings.LastNavigation = menuItemSelected.Path;
            } catch (Exception ex) {
                // The method is async void, so this catch is the only place its exceptions are
                // handled.
                await HandleException(ex);
            }
        }

        private void SysInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a UserPhotoUrl change recomputes the header flags. Both flags are then raised
            // so the bindings update.
            if (e.PropertyName == nameof(SysInfo.UserPhotoUrl))
            {
                ShowAvatar = SysInfo.IsLogged && string.IsNullOrEmpty(SysInfo.UserPhotoUrl);
                ShowPhoto = SysInfo.IsLogged && !string.IsNullOrEmpty(SysInfo.UserPhotoUrl);
                RaisePropertyChanged(nameof(ShowAvatar));
                RaisePropertyChanged(nameof(ShowPhoto));
            }
        }

        public DelegateCommand LoginOptionsCommand { get; private set; }

        public ObservableCollection<AppMenuItem> MenuItems { get; set; } = new ObservableCollection<AppMenuItem>();
        public DelegateCommand<object> MenuItemTapped { get; private set; }
        public string VersionInfo { get; private set; }

        public bool ShowPhoto { get; private set; }

        public bool ShowAvatar { get; private set; }

        public IAppInfo AppInfo { get; }

        private bool HasPhoto => !string.IsNullOrEmpty(SysInfo?.UserPhotoUrl);

        private async void DoLogInOut()
        {
            // An active session is logged out before reaching the login page. A logged-out user
            // simply navigates there.
            if (SysInfo.IsLogged) {
                courierService.LogOut(); // Olvidar datos/cuenta actual para hacer Login
            }
            await navigationService.NavigateAsync(Navigation.LoginPage);
        }

        private async void ShowLoginOptions()
        {
            // Logged-out users go straight to login without seeing the action sheet.
            if (!SysInfo.IsLogged) {
                DoLogInOut();
            } else {
                var options = new List<string> {
                            StringResources.ShowCarnet,
                            StringResources.CloseSession,
                        };

                // The label names the current theme: Default shows "(Sistema)", Light shows
                // "(Light)", and anything else shows "(Dark)".
                var curSetting = Settings.ThemeOption == Theme.Default ? "(Sistema)" : Settings.ThemeOption == Theme.Light ? "(Light)" : "(Dark)";
                var themeOption = "Cambiar Tema Visual - " + curSetting;
                options.Add(themeOption);

                // Cancel returns text that matches no option, so nothing happens. The theme entry
                // is matched against the same themeOption string that was built above.
                var option = await pageDialogService.DisplayActionSheetAsync(StringResources.Seleccione, StringResources.Cancelar, null, options.ToArray());
                if (option == StringResources.CloseSession) {
                    DoLogInOut();
                } else if (option == StringResources.ShowCarnet) {
                    await navigationService.NavigateAsync("NavigationPage/PerfilPage?SHOW_CARNET=true");
                } else if (option == themeOption) {
                    DoShowThemeOptions();
                }
            }
        }

        // Metodo para el menu de seleccion de tema visual
        private async void DoShowThemeOptions()
        {
            var options = new List<string>();

            options.Add("Activar Dark-Mode");
            options.Add("Activar Light-Mode");

            // The system-theme choice is offered only when the setting supports a default option.
            if (Settings.HasDefaultThemeOption) {
                options.Add("Usar Dark-Light del Sistema");
            }

            var option = await pageDialogService.DisplayActionSheetAsync(StringResources.Seleccione, StringResources.Cancelar, null, options.ToArray());

            // These literals must match the strings added above exactly, or the choice will do
            // nothing.
            if (option == "Activar Dark-Mode") {
                Settings.ThemeOption = Theme.Dark;
                // The setting is saved before ChangeTheme is called, which applies that saved
                // value.
                ThemeHelper.ChangeTheme(Settings.ThemeOption, true);
            } else if (option == "Activar Light-Mode") {
                Settings.ThemeOption = Theme.Light;
                ThemeHelper.ChangeTheme(Settings.ThemeOption, true);
            } else if (option == "Usar Dark-Light del Sistema") {
                Settings.ThemeOption = Theme.Default;
                ThemeHelper.ChangeTheme(Settings.ThemeOption, true);
            }
        }

        private void RefreshMenuBadges()
        {
            // Disponibles
            var item = MenuItems.FirstOrDefault(x => x.Path == "NavigationPage/DisponiblesPage");
            // A count of "0" becomes an empty badge. Any other value is shown as it is.
            if (item != null) {
                // Updatear Badge Item
                item.Badge = SysInfo.Disponibles == "0" ? string.Empty : SysInfo.Disponibles;

                // Forzar Update para PropertyChanged
                var i = MenuItems.IndexOf(item);
                // Removing and reinserting at the same index raises a collection change, so the
                // list redraws the item while keeping its position.
                MenuItems.RemoveAt(i);
                MenuItems.Insert(i, item);
            }

            // Domicilios
            item = MenuItems.FirstOrDefault(x => x.Path == "NavigationPage/DomiciliosPage");
            if (item != null) {
                item.Badge = SysInfo.Domicilios == "0" ? string.Empty : SysInfo.Domicilios;
                int i = MenuItems.IndexOf(item);
                MenuItems.RemoveAt(i);
                MenuItems.Insert(i, item);
            }

            // Recepciones
            item = MenuItems.FirstOrDefault(x => x.Path == "NavigationPage/RecepcionesPage");
            if (item != null) {
                item.Badge = SysInfo.Recepciones == "0" ? string.Empty : SysInfo.Recepciones;
                int i = MenuItems.IndexOf(item);
                MenuItems.RemoveAt(i);
                MenuItems.Insert(i, item);
            }

            // Retenidos
            item = MenuItems.FirstOrDefault(x => x.Path == "NavigationPage/PostAlertasPage");
            // The Retenidos count belongs to the PostAlertasPage item, matching the badge
            // BuildMenu gives that entry.
            if (item != null) {
                item.Badge = SysInfo.Retenidos == "0" ? string.Empty : SysInfo.Retenidos;
                int i = MenuItems.IndexOf(item);
                MenuItems.RemoveAt(i);
                MenuItems.Insert(i, item);
            }
        }

        private void BuildMenu()
        {
            // Clearing first lets a rebuild replace the menu instead of appending duplicates.
            MenuItems.Clear();

            // Opciones Disponibles sin Sesión

            MenuItems.Add(
                new AppMenuItem(_.@_("Inicio"), Icon.FAHome, "NavigationPage/MainPage") {
                    IsSelected = true
                });

            // Opciones Disponibles con Sesión Válida

            if (SysInfo.IsLogged) {
                // An empty AppMenuItem, with no title, icon or path, sits between groups. The same
                // pattern appears again below.
                MenuItems.Add(new AppMenuItem());

                MenuItems.Add(
                   new AppMenuItem(_.@_("Disponibles"), Icon.FACheck, "NavigationPage/DisponiblesPage") {
                       Badge = SysInfo.Disponibles == "0" ? string.Empty : SysInfo.Disponibles
                   });

                MenuItems.Add(
                   new AppMenuItem(_.@_("Recepciones"), Icon.FACubes, "NavigationPage/RecepcionesPage") {
                       Badge = SysInfo.Recepciones == "0" ? string.Empty : SysInfo.Recepciones
                   });

                // Optional entries follow SysInfo flags. Domicilios appears only with HasDelivery,
                // and points, bus schedule and questions follow their own flags.
                if (SysInfo.HasDelivery) {
                    MenuItems.Add(
                        new AppMenuItem(_.@_("Domicilios"), Icon.FAMotorcycle, "NavigationPage/DomiciliosPage") {
                            Badge = SysInfo.Domicilios == "0" ? string.Empty : SysInfo.Domicilios
                        });
                }

                MenuItems.Add(
                    new AppMenuItem(_.@_("Pre-Alerta"), Icon.FABellO, "NavigationPage/PreAlertasPage"));

                MenuItems.Add(
                    new AppMenuItem(_.@_("Post-Alerta"), Icon.FAExclamation, "NavigationPage/PostAlertasPage") {
                        Badge = SysInfo.Retenidos == "0" ? string.Empty : SysInfo.Retenidos
                    });

                if (SysInfo.HasPointsModule) {
                    // The points badge shows "!" only when the user has no points.
                    MenuItems.Add(
                        new AppMenuItem(_.@_("Canjear Puntos"), Icon.FAGift, "NavigationPage/PuntosPage") {
                            Badge = SysInfo.HasPoints ? string.Empty : "!"
                        });
                }

                MenuItems.Add(
                    new AppMenuItem(_.@_("Consulta Histórica"), Icon.FAHistory, "NavigationPage/ConsultaHistoricaPage"));

                // This entry depends on the injected IAppInfo, not on SysInfo.
                if (AppInfo.ShowEstadoDeCuenta) {
                    MenuItems.Add(
                        new AppMenuItem(_.@_("Estado de Cuenta"), Icon.FAMoney, "NavigationPage/EstadoCuentaPage"));
                }
            }

            // Opciones adicionales

            MenuItems.Add(new AppMenuItem());

            MenuItems.Add(
                new AppMenuItem(_.@_("Calculadora"), Icon.FACalculator, "NavigationPage/CalculadoraPage"));

            MenuItems.Add(
                new AppMenuItem(_.@_("Rastreo de Paquete"), Icon.FABarcode, "NavigationPage/RastreoPage"));

            MenuItems.Add(new AppMenuItem());

            if (SysInfo.HasAutobuses) {
                MenuItems.Add(
                  new AppMenuItem(_.@_("Horario Autobuses"), Icon.FACalendar, "NavigationPage/HorarioSalidasPage"));
            }

            MenuItems.Add(
                new AppMenuItem(_.@_("Sucursales"), Icon.FABuildingO, "NavigationPage/SucursalesPage"));

            MenuItems.Add(
                new AppMenuItem(_.@_("Servicios"), Icon.FAHandshakeO, "NavigationPage/ServiciosPage"));

            if (SysInfo.HasPreguntas) {
                MenuItems.Add(
                    new AppMenuItem(_.@_("Preguntas"), Icon.FAQuestion, "NavigationPage/PreguntasPage"));
            }
        }
    }
}
