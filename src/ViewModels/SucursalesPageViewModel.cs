/*
 * Backs the branch list and map page. The branch collection is read from the courier service once
 * at construction, and commands let the user phone, chat with, e-mail or get driving directions to
 * a branch. The map is never moved directly: the view model publishes MapNeedsRecenterEvent
 * through the event aggregator with a latitude and longitude pair. It does so when the page
 * appears, on the locate-me command and when a branch is selected. Command errors go to
 * HandleException, while a failed locate-me shows its own alert.
 */
using lanvaNix.Services;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prism.Commands;
using Microsoft.AppCenter.Crashes;
using Realms;
using lanvaNix.Models;
using lanvaNix.Helpers;
using Xamarin.Forms.OpenWhatsApp;
using Prism.Navigation;
using Prism.Events;
using Prism.Services;

namespace lanvaNix.ViewModels
{
    public class SucursalesPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Guards DoMoveMapToUser so that a second tap while a location lookup is in flight returns
        /// at once. It is cleared in that method's finally block.
        /// </summary>
        private bool isLocating = false;
        private Sucursal selectedSucursal;
        private readonly IDrivingDirectionsService driving;

        public IRealmCollection<Sucursal> Sucursales { get; private set; }
        public DelegateCommand<Sucursal> CallCommand { get; private set; }
        public DelegateCommand<Sucursal> EmailCommand { get; private set; }
        public DelegateCommand<Sucursal> ShowMapCommand { get; private set; }
        public DelegateCommand MoveMapToUserCommand { get; private set; }
        public SucursalesPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService,
            IDrivingDirectionsService driving) 
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Sucursales";
            // Fetched once in the constructor. Nothing in this class reloads it.
            Sucursales = courierService.GetSucursales();
            MoveMapToUserCommand = new DelegateCommand(DoMoveMapToUser);
            // With an office number, the user chooses between calling and chat; without one, the
            // sales number is dialled directly. Chat uses TelefonoOficina, while both call paths
            // dial TelefonoVentas. Picking Cancelar matches neither label, so nothing opens.
            CallCommand = new DelegateCommand<Sucursal>(async suc =>
            {
                try
                {
                    if(!string.IsNullOrEmpty(suc.TelefonoOficina))
                    {
                        var option = await pageDialogService.DisplayActionSheetAsync("Seleccione", "Cancelar", null, "Llamar Sucursal", "Abrir Chat");
                        if (option == "Llamar Sucursal")
                        {
                            PhoneDialer.Open(suc.TelefonoVentas);
                        }
                        else if (option == "Abrir Chat")
                        {
                            if(SysInfo.IsLogged) //Can't prefilling text if not logged
                            {
                                // Chat.Open is given no message text, so this greeting with the
                                // user's name and account is put on the clipboard for the user to
                                // paste.
                                var message = "Saludos, es " + SysInfo.UserName + ", cuenta: " + SysInfo.UserAccount + ".";
                                await Clipboard.SetTextAsync(message);
                            }
                            Chat.Open(suc.TelefonoOficina, null);
                        }
                    }
                    else
                    {
                        PhoneDialer.Open(suc.TelefonoVentas);
                    }
                   
                }
                catch(Exception ex)
                {
                    await HandleException(ex);
                }
            });
            // Composes a mail addressed only to the branch's Email, leaving subject and body
            // unset.
            EmailCommand = new DelegateCommand<Sucursal>(async suc =>
            {
                try
                {
                    var message = new EmailMessage();
                    message.To = new[] { suc.Email }.ToList();
                    await Email.ComposeAsync(message);
                }
                catch (Exception ex)
                {
                    await HandleException(ex);
                }
            });
            ShowMapCommand = new DelegateCommand<Sucursal>(suc =>
            {
                ShowDrivingOptions(suc);
            });
            this.driving = driving;
        }

        /// <summary>
        /// This is async void, so every failure must be caught here: it is logged through Crashes
        /// and shown in an alert rather than passed to HandleException. The finally block resets
        /// isLocating even when the lookup throws; without it, later taps would always return
        /// early.
        /// </summary>
        private async void DoMoveMapToUser()
        {
            if (isLocating) return;
            try
            {
                isLocating = true;
                var userLoc = await Geolocation.GetLocationAsync();
                if (userLoc != null)
                {
                    eventAggegator.GetEvent<MapNeedsRecenterEvent>().Publish((userLoc.Latitude, userLoc.Longitude));
                }                
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                await pageDialogService.DisplayAlertAsync("Aviso", "No fue posible obtener su localización, favor asegurarse de que los sevicios de localización estén activos y que la apliación tenga permiso a estos.", "Cerrar");
            }
            finally
            {
                isLocating = false;
            }
        }

        private async void ShowDrivingOptions(Sucursal suc)
        {
            // The labels differ by platform, and the checks below match them by exact text. The
            // iOS label "Goolgle Maps" and the comparison further down must change together.
            string[] options = Device.RuntimePlatform == Device.iOS ? new []{ "Waze", "Goolgle Maps", "Apple Maps" } : new [] { "Google Maps", "Waze" };
            var option = await pageDialogService.DisplayActionSheetAsync("Navegar Usando?", "Cancelar", null, options);
            if (option == "Cancelar") return;

            if(option == "Waze")
            {
                driving.NavigateWithWazeTo(suc.Latitud, suc.Longitud);
                return;
            }

            if(option == "Goolgle Maps")
            {
                driving.NavigateWithGoogleMapsTo(suc.Latitud, suc.Longitud);
                return;
            }

            // Any other choice, such as Apple Maps on iOS or Google Maps on Android, reaches this
            // point and opens the platform map app in driving mode at the branch coordinates.
            try
            {
                await Map.OpenAsync(new Location(suc.Latitud, suc.Longitud), new MapLaunchOptions
                {
                    NavigationMode = Xamarin.Essentials.NavigationMode.Driving,
                });
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
        }

        /// <summary>
        /// Recenters the map on the user each time the page appears. Unlike DoMoveMapToUser, it has
        /// no reentry guard and reports errors through HandleException.
        /// </summary>
        private async void InitializeMap()
        {
            try
            {
                var loc = await Geolocation.GetLocationAsync();
                if (loc != null)
                {
                    eventAggegator.GetEvent<MapNeedsRecenterEvent>().Publish((loc.Latitude,loc.Longitude));
                }
            }
            catch(Exception ex)
            {
                await HandleException(ex);
            }
        }
        /// <summary>
        /// Works as a one-shot trigger. Setting branch X stores it, publishes X's coordinates, then
        /// assigns null through this same setter, which raises PropertyChanged. The outer call then
        /// raises it again, so the value ends as null after two notifications.
        /// </summary>
        public Sucursal SelectedSucursal
        {
            get => selectedSucursal;
            set
            {
                selectedSucursal = value;
                if(selectedSucursal != null)
                {
                    eventAggegator.GetEvent<MapNeedsRecenterEvent>().Publish((selectedSucursal.Latitud, selectedSucursal.Longitud));
                    SelectedSucursal = null;
                }
                RaisePropertyChanged(nameof(SelectedSucursal));
            }
        }

        /// <summary>
        /// InitializeMap is async void and not awaited, so OnAppearing returns before the location
        /// lookup finishes.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            InitializeMap();
        }
    }
}
