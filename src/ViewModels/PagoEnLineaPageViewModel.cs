/*
 * Handles online payment. On the first appearance it loads the registered addresses and cards and
 * sums the net value of available packages. Paying sends the first address, the first card token
 * and the session to the sync service and opens the returned URL. Adding a card opens a URL
 * obtained the same way. All three operations share the IsBusy guard, so only one runs at a time.
 */
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;
using Prism.Events;
using System.Collections.ObjectModel;
using System;
using System.Linq;

namespace lanvaNix.ViewModels
{
    public class PagoEnLineaPageViewModel : BaseViewModel
    {
        private readonly ISyncService syncService;
        private bool domicilio;

        public ITranslate _ { get; }

        public DelegateCommand AddCreditCardCommand { get; set; }
        public DelegateCommand ProcessPaymentCommand { get; set; }

        public bool Domicilio {
            get => domicilio;
            // Change notification is raised on every set, even when the value is unchanged.
            set {
                domicilio = value;
                RaisePropertyChanged(nameof(Domicilio));
            }
        }

        public double Total { get; set; }

        public ObservableCollection<DireccionRegistradaDto> Direcciones { get; set; } = new ObservableCollection<DireccionRegistradaDto>();

        public ObservableCollection<TarjetaRegistradaDto> Tarjetas { get; set; } = new ObservableCollection<TarjetaRegistradaDto>();

        /// <summary>
        /// IsReady becomes true only after a load completes without error.
        /// </summary>
        public bool IsReady { get; set; } = false;

        /// <summary>
        /// The data loads once per view-model instance, not on every appearance.
        /// </summary>
        private bool firstTime = true;

        public PagoEnLineaPageViewModel(
                LanvaNixService courierService,
                INavigationService navigationService,
                IEventAggregator eventAggegator,
                IPageDialogService pageDialogService,
                ISyncService syncService,
                ITranslate translate)
                : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Pago en Línea";
            this.syncService = syncService;
            _ = translate;

            AddCreditCardCommand = new DelegateCommand(DoAddCreditCard);
            ProcessPaymentCommand = new DelegateCommand(DoProcessPayment);
        }

        private async void DoProcessPayment()
        {
            // Taps are dropped while any of the three operations is running.
            if (IsBusy)
                return;

            try {
                IsBusy = true;

                // First() throws when there is no address or card. That exception reaches
                // HandleException, and no URL is requested.
                var model = new PagoEnLineaModel() {
                    DireccionId = Direcciones.First().Id.ToString() ?? string.Empty,
                    Domicilio = Domicilio,
                    EmpresaId = SysInfo.EmpresaID,
                    SessionId = SysInfo.UserSession,
                    TokenTarjeta = Tarjetas.First().Token,
                    Nota = string.Empty,
                    Guias = string.Empty
                };

                var url = await syncService.GetUrlPagoEnLineaAsync(model);

                // A null result opens nothing and shows no message.
                if (url != null) {
                    var launchMode = DeviceInfo.Platform == DevicePlatform.iOS ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External;
                    await Browser.OpenAsync(url.Url, launchMode);
                }

            } catch (Exception ex) {
                await HandleException(ex);
            }
            finally {
                // IsBusy is reset in finally, so a failure does not block later taps.
                IsBusy = false;
            }
        }

        private async void DoAddCreditCard()
        {
            if (IsBusy)
                return;

            try {
                IsBusy = true;

                var url = await syncService.GetUrlAgregarTarjetaAsync(SysInfo.UserSession);

                if (url != null) {
                    var launchMode = DeviceInfo.Platform == DevicePlatform.iOS ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External;
                    await Browser.OpenAsync(url.Url, launchMode);
                }

            } catch (Exception ex) {
                await HandleException(ex);
            }
            finally {
                IsBusy = false;
            }
        }

        private async void DoLoadData()
        {
            if (IsBusy)
                return;

            try {
                IsBusy = true;

                // Cards are requested only after the addresses arrive, and a failure in either
                // skips the rest of the load.
                var direcciones = await syncService.GetDireccionesRegistradasAsync(SysInfo.UserSession);
                var tarjetas = await syncService.GetTarjetasRegistradasAsync(SysInfo.UserSession);

                // The collections are replaced, not filled, so their change notifications below
                // are required for the bindings to see the new lists.
                Direcciones = new ObservableCollection<DireccionRegistradaDto>(direcciones);

                Tarjetas = new ObservableCollection<TarjetaRegistradaDto>(tarjetas);

                // Total sums ValorNeto over the available packages. For example, 10.5 and 4.5 give
                // 15.
                Total = courierService.GetDisponibles().Sum(x => x.ValorNeto);
                IsReady = true;

                // Gatillas
                RaisePropertyChanged(nameof(IsReady));
                RaisePropertyChanged(nameof(Direcciones));
                RaisePropertyChanged(nameof(Tarjetas));
                RaisePropertyChanged(nameof(Total));
                RaisePropertyChanged(nameof(Domicilio));

            } catch (Exception ex) {
                await HandleException(ex);
            }
            finally {
                IsBusy = false;
            }

        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            if (firstTime) {
                firstTime = false;

                // DoLoadData is async void, so OnAppearing returns before the data arrives.
                DoLoadData();
            }
        }
    }
}
