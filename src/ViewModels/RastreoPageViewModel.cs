/*
 * Looks a tracking number up among the user's synced receptions, opening PaquetesPage on a match,
 * or on a carrier's site in the browser. It also lists the user's pre-alerts, fetched from the
 * server each time the page appears. Each lookup trims the number, answers an empty one with an
 * alert and saves it to Settings.LastTracking, which the constructor reads back so the field
 * starts with the last number used. Tapping a pre-alert goes through SelectedPreAlerta into the
 * same Track method, using that pre-alert's carrier and tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanvaNix.Helpers;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;

namespace lanvaNix.ViewModels
{
    /// <summary>
    /// Rastreo de un número de tracking: entre las recepciones del usuario o en la página del
    /// carrier, y las pre-alertas recientes del usuario con su factura.
    /// </summary>
    public class RastreoPageViewModel : BaseViewModel
    {
        private PreAlertaDto selectedPreAlerta;

        public RastreoPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Rastreo";
            // Tracking raises no change notification, so it is filled only here, before the view
            // binds; after that, only the view writes it.
            Tracking = Settings.LastTracking;

            RastreoInternoCommand = new DelegateCommand(DoRastreoInterno);
            // Each carrier command reads Tracking when it runs, not when it is built, so it uses
            // whatever the user typed last.
            TrackUpsCommand = new DelegateCommand(() => Track(TrackingCarrier.Ups, Tracking));
            TrackDhlCommand = new DelegateCommand(() => Track(TrackingCarrier.Dhl, Tracking));
            TrackFedexCommand = new DelegateCommand(() => Track(TrackingCarrier.Fedex, Tracking));
            TrackUspsCommand = new DelegateCommand(() => Track(TrackingCarrier.Usps, Tracking));
            // Amazon has no case in Track's switch, so it falls to the default branch, which
            // accepts only a full Amazon link.
            TrackAmazonCommand = new DelegateCommand(() => Track(TrackingCarrier.Amazon, Tracking));
            ShowFacturaCommand = new DelegateCommand<PreAlertaDto>(DoShowFactura);
        }

        public string Tracking { get; set; }

        private static BrowserLaunchMode LaunchMode => DeviceInfo.Platform == DevicePlatform.iOS ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External;

        /// <summary>
        /// LoadPrealertas replaces this list as a whole and raises Data and HasData by hand,
        /// because neither property notifies on its own.
        /// </summary>
        public List<PreAlertaDto> Data { get; private set; } = new List<PreAlertaDto>();
        public bool HasData => Data.Any();
        /// <summary>
        /// This is computed and never raised, so a binding sees the login state as it was when the
        /// binding read it.
        /// </summary>
        public bool ShowPrealertas => SysInfo.IsLogged;

        public DelegateCommand RastreoInternoCommand { get; }
        public DelegateCommand TrackUpsCommand { get; }
        public DelegateCommand TrackDhlCommand { get; }
        public DelegateCommand TrackFedexCommand { get; }
        public DelegateCommand TrackUspsCommand { get; }
        public DelegateCommand TrackAmazonCommand { get; }
        public DelegateCommand<PreAlertaDto> ShowFacturaCommand { get; }

        /// <summary>
        /// Una pre-alerta tocada se rastrea con su carrier; la selección se limpia para poder
        /// tocarla de nuevo.
        /// </summary>
        public PreAlertaDto SelectedPreAlerta
        {
            get => selectedPreAlerta;
            set
            {
                selectedPreAlerta = value;
                if (selectedPreAlerta != null)
                {
                    // The parse ignores case, so a TransportistaID of "ups" or "FEDEX" maps to a
                    // carrier; a name with no match shows the unsupported-carrier notice instead.
                    if (Enum.TryParse(selectedPreAlerta.TransportistaID, true, out TrackingCarrier carrier))
                        Track(carrier, selectedPreAlerta.Tracking);
                    else
                        pageDialogService.DisplayAlertAsync(StringResources.Aviso, StringResources.CarrierNoSoportado, StringResources.Aceptar);
                    // Setting null re-enters this setter, which skips the branch and raises the
                    // change, so the list drops its selection and the same row can be tapped
                    // again. The outer call then raises it once more.
                    SelectedPreAlerta = null;
                }
                RaisePropertyChanged(nameof(SelectedPreAlerta));
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so coming back to the page fetches the list again.
            LoadPrealertas();
        }

        private async void LoadPrealertas()
        {
            // A signed-out user sends no request. The IsBusy check stops a second appearance from
            // starting a fetch while one is still running.
            if (!SysInfo.IsLogged || IsBusy)
                return;

            try
            {
                IsBusy = true;
                // If the request throws, Data keeps its previous list and IsEmpty is left
                // unchanged; the catch shows the error and finally clears IsBusy.
                Data = (await courierService.GetPrealertas()).ToList();
                IsEmpty = !HasData;
                RaisePropertyChanged(nameof(Data));
                RaisePropertyChanged(nameof(HasData));
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void DoRastreoInterno()
        {
            // The trimmed form is the one that is both matched and saved, so pasted numbers with
            // stray spaces still match.
            var tracking = Tracking?.Trim();
            if (string.IsNullOrEmpty(tracking))
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta, StringResources.TrackingRequerido, StringResources.Aceptar);
                return;
            }
            Settings.LastTracking = tracking;

            // Matching ignores case and checks a reception's own tracking number, its RecepcionID
            // or any of its packages' Rastreo; the first reception that matches wins. Typing
            // "abc123" finds a package tracked as "ABC123".
            var recepcion = courierService.GetRecepciones().FirstOrDefault(r =>
                string.Equals(r.NumeroRastreo, tracking, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(r.RecepcionID, tracking, StringComparison.OrdinalIgnoreCase) ||
                r.Paquetes.Any(p => string.Equals(p.Rastreo, tracking, StringComparison.OrdinalIgnoreCase)));
            // Without a local match the user only gets a notice; no carrier site is tried
            // automatically.
            if (recepcion == null)
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Aviso, StringResources.TrackingNoEsPosible, StringResources.Aceptar);
                return;
            }

            // The reception object itself is passed as the RECEPCION_PARAM navigation parameter.
            await navigationService.NavigateAsync("PaquetesPage", new NavigationParameters { { "RECEPCION_PARAM", recepcion } });
        }

        /// <summary>
        /// Abre la página de rastreo del carrier; Amazon solo con el link de rastreo completo.
        /// </summary>
        private async void Track(TrackingCarrier carrier, string tracking)
        {
            // Trimming is repeated here because pre-alert numbers come through SelectedPreAlerta,
            // not through DoRastreoInterno.
            tracking = tracking?.Trim();
            if (string.IsNullOrEmpty(tracking))
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Alerta, StringResources.TrackingRequerido, StringResources.Aceptar);
                return;
            }
            // The number is saved before the URL is built, so it is kept even when the Amazon
            // check below rejects it.
            Settings.LastTracking = tracking;

            // Escaping keeps spaces and symbols from breaking the query string: "AB 12#3" becomes
            // "AB%2012%233".
            var numero = Uri.EscapeDataString(tracking);
            string url;
            switch (carrier)
            {
                case TrackingCarrier.Ups:
                    url = $"https://www.ups.com/track?tracknum={numero}";
                    break;
                case TrackingCarrier.Dhl:
                    url = $"https://www.dhl.com/track?tracking-id={numero}";
                    break;
                case TrackingCarrier.Fedex:
                    url = $"https://www.fedex.com/fedextrack/?trknbr={numero}";
                    break;
                case TrackingCarrier.Usps:
                    url = $"https://tools.usps.com/go/TrackConfirmAction?tLabels={numero}";
                    break;
                default:
                    // Any carrier without a case, Amazon included, gets here. The user must have
                    // pasted an absolute link whose host contains "amazon", and that link is
                    // opened as typed; anything else leaves url null.
                    url = Uri.TryCreate(tracking, UriKind.Absolute, out var link) && link.Host.Contains("amazon") ? tracking : null;
                    break;
            }

            if (url == null)
            {
                await pageDialogService.DisplayAlertAsync(StringResources.Aviso, StringResources.TrackingNoEsPosible, StringResources.Aceptar);
                return;
            }

            await Browser.OpenAsync(url, LaunchMode);
        }

        private async void DoShowFactura(PreAlertaDto preAlerta)
        {
            // A null pre-alert, or one without an invoice link, does nothing and shows no message.
            if (string.IsNullOrEmpty(preAlerta?.FacturaUrl))
                return;

            await Browser.OpenAsync(preAlerta.FacturaUrl, LaunchMode);
        }
    }
}
