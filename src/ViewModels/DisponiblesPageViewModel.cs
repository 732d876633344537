/*
 * Backs a page that lists packages available for pickup. The list is a live Realm collection from
 * the courier service, and a CollectionChanged handler keeps a package count and a summed net
 * value in step with it. Module flags from SysInfo decide which of the notify, pay and delivery
 * actions are enabled and how wide their columns are. Each time the page appears it runs a forced
 * sync. When the base class invokes OnNewDataFetched, the collection is fetched again and the
 * handler is moved to the new instance. Notifying pickup needs a location fix near the user's
 * branch, which Initialize looks up; Destroy detaches the handler.
 */
using System;
using Acr.UserDialogs;
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using lanvaNix.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Syncfusion.ListView.XForms;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;

namespace lanvaNix.ViewModels
{
    public class DisponiblesPageViewModel : BaseViewModel, IDestructible
    {
        readonly ISyncService syncService;
        readonly IAppInfo appInfo;
        /// <summary>
        /// The branch whose Codigo matches the user's locality. It is set in Initialize and stays
        /// null when no branch matches, which makes CanNotificarRetiro return false.
        /// </summary>
        private Sucursal mainSuc;

        public GridLength NotificarWidth { get; set; }

        public GridLength PagarWidth { get; set; }

        public GridLength DomicilioWidth { get; set; }

        public bool FacturaSelected { get; set; }

        public bool IsNotGALRIVAN { get; set; } = true;

        public bool IsGALRIVAN { get; set; } = false;

        public Recepcion SelectedFactura { get; set; }

        public DelegateCommand PagarFacturaCommand { get; set; }

        public bool ShowPagarButton { get; set; } = false;

        public DisponiblesPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator
            , IPageDialogService pageDialogService, ISyncService syncService, ITranslate translate, IAppInfo appInfo ) 
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            // The module flags are read once at construction, and the column widths below are
            // derived from them at the same time.
            this.NotificarEnabled = courierService.SysInfo.HasNotifyModule;
            this.PagarEnabled = courierService.SysInfo.HasPaymentsModule;
            this.DomicilioEnabled = courierService.SysInfo.HasDelivery;
            Title = "Disponibles";
            this.Disponibles = this.courierService.GetDisponibles();
            this.Disponibles.CollectionChanged += Disponibles_CollectionChanged;
            // This direct call with null args seeds Total and Cantidad before any change event
            // arrives. The handler reads only Disponibles, so the arguments are never used.
            this.Disponibles_CollectionChanged(this, null);
            ItemTappedCommand = new DelegateCommand<object>(OnItemTapped);

            // An enabled module's column shares the remaining space (Star), while a disabled one
            // shrinks to its content (Auto).
            NotificarWidth = NotificarEnabled ? GridLength.Star : GridLength.Auto;
            PagarWidth = PagarEnabled ? GridLength.Star : GridLength.Auto;
            DomicilioWidth = DomicilioEnabled ? GridLength.Star : GridLength.Auto;
            NotificaRetiroCommand = new DelegateCommand(DoNotificaRetiro);
            SolicitarDomicilioCommand = new DelegateCommand(DoSolicitarDomicilio);
            this.PagarCommand = new DelegateCommand(this.DoPagar);
            this.appInfo = appInfo;
            this.syncService = syncService;
            this._ = translate;
            this.ShowProfileCommand = new DelegateCommand(() => { this.navigationService.NavigateAsync("PerfilPage"); });
            OnNewDataFetched = new Action(() =>
            {
                // The handler is unsubscribed before the collection is replaced, so the old
                // instance no longer raises into it and Destroy detaches the collection actually
                // in use.
                this.Disponibles.CollectionChanged -= Disponibles_CollectionChanged;
                this.Disponibles = courierService.GetDisponibles();
                this.Disponibles.CollectionChanged += Disponibles_CollectionChanged;
                base.RaisePropertyChanged("Disponibles");
            });


            this.ForceRefreshCommand = new DelegateCommand(async () =>
            {
                await DoForceRefesh();
            });
        }

        /// <summary>
        /// IsBusy skips a refresh while another is running, for example when OnAppearing fires
        /// during a pull-to-refresh. The flag is cleared in finally, so a failed sync does not
        /// leave the page busy.
        /// </summary>
        private async Task DoForceRefesh()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                await courierService.SyncDataAsync(true);
                // SysInfo is raised so that bindings re-read values the sync may have updated.
                base.RaisePropertyChanged("SysInfo");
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

        public DelegateCommand SolicitarDomicilioCommand { get; set; }
        public DelegateCommand ShowProfileCommand { get; set; }

        public DelegateCommand ForceRefreshCommand { get; set; }

        /// <summary>
        /// Does nothing unless the payments module is on. With advanced payment, the app navigates
        /// to its own payment page. Otherwise it opens the company's server URL in a browser with
        /// the account and password as query values, and for any Erp value other than 1 it also
        /// appends mn=0.
        /// </summary>
        private async void DoPagar()
        {
            if (SysInfo.HasPaymentsModule)
            {

                if (appInfo.UseAdvancedPayment)
                {
                    await this.navigationService.NavigateAsync(nameof(PagoEnLineaPage));
                }
                else
                {
                    var empresa = courierService.GetEmpresa();

                    // iOS opens the external browser; other platforms use the system-preferred
                    // browser.
                    var launchMode = DeviceInfo.Platform == DevicePlatform.iOS
                    ? BrowserLaunchMode.External
                    : BrowserLaunchMode.SystemPreferred;

                    var url = empresa.UrlServidor;
                    if (empresa.Erp == 1)
                    {
                        // UrlEncode keeps characters such as & or = in the account or password
                        // from splitting the query string; for example, a&b becomes a%26b.
                        string usuarioID = WebUtility.UrlEncode(SysInfo.UserAccount);
                        string usuarioPW = WebUtility.UrlEncode(SysInfo.UserPassword);
                        url += $"?UsuarioID={usuarioID}&UsuarioPW={usuarioPW}&UrlID=pagos";
                        await Browser.OpenAsync(url, launchMode);
                    }
                    else
                    {
                        string usuarioID = WebUtility.UrlEncode(SysInfo.UserAccount);
                        string usuarioPW = WebUtility.UrlEncode(SysInfo.UserPassword);
                        url += $"?UsuarioID={usuarioID}&UsuarioPW={usuarioPW}&UrlID=pagos&mn=0";
                        await Browser.OpenAsync(url, launchMode);
                    }
                }
            }
        }

        public bool IsNotifying { get; set; }
        /// <summary>
        /// Returns true only when a branch is known, the list is not empty, and a high-accuracy
        /// location fix lies within SysInfo.MinDistanceToNotify metres of the branch. Any
        /// exception, including unsupported, disabled or denied location, is passed to
        /// HandleException and yields false.
        /// </summary>
        private async Task<bool> CanNotificarRetiro()
        {
            if (mainSuc == null)
            {
                return false;
            }

            if (!Disponibles.Any())
            {
                return false;
            }


            var result = false;

            try
            {
                var request = new GeolocationRequest(GeolocationAccuracy.High);
                var location = await Geolocation.GetLocationAsync(request);
                // A null fix leaves result false.
                if (location != null)
                {
                    // CalculateDistance returns kilometres, and multiplying by 1000 turns the
                    // value into metres. For example, 0.25 km becomes 250, which passes a limit of
                    // 300 but not one of 200.
                    var distance = location.CalculateDistance(mainSuc.Latitud, mainSuc.Longitud, DistanceUnits.Kilometers) * 1000;
                    result = distance <= SysInfo.MinDistanceToNotify;
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                await HandleException(fnsEx);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                await HandleException(fneEx);
            }
            catch (Xamarin.Essentials.PermissionException pEx)
            {
                await HandleException(pEx);
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }

            return result;
        }

        /// <summary>
        /// Runs only when the user has a locality and Cantidad is above zero. After the proximity
        /// check passes, the user must confirm before the package IDs are sent. If the check fails,
        /// a notice names the branch instead. Whatever the outcome, finally clears both busy flags
        /// and recomputes the totals.
        /// </summary>
        private async void DoNotificaRetiro()
        {
            var userLocalidad = SysInfo.UserLocalidad;
            if (!string.IsNullOrEmpty(userLocalidad))
            {
                try
                {
                    IsBusy = true;
                    if (Cantidad > 0)
                    {
                        var canNotificar = await CanNotificarRetiro();
                        if (canNotificar)
                        {
                            var usuario = this.courierService.SysInfo.UserAccount;

                            var notificar = await pageDialogService.DisplayAlertAsync(_._("Confirme"), _._("Seguro que desea notificar el retiro?"), _._("Confirmar"), _._("Cancelar"));
                            if (notificar)
                            {
                                // Every package in Disponibles is sent, not only the selected
                                // ones.
                                await syncService.NotificarRetiro(new NotificarRetiroModel
                                {
                                    EmpresaId = courierService.SysInfo.EmpresaID,
                                    SessionId = courierService.SysInfo.UserSession,
                                    Usuario = usuario,
                                    Paquetes = Disponibles.Select(x => x.RecepcionID).ToList()
                                });
                            }
                        }
                        else
                        {
                            // mainSuc?.Nombre keeps the message from throwing when no branch
                            // matched; in that case the proximity check has already returned
                            // false.
                            await pageDialogService.DisplayAlertAsync(_._("Aviso"), _._("Para notificar retiro debe estar físicamente en su sucursal de retiro") +
                                " '" + mainSuc?.Nombre + ".' Y tener habilitado el permiso de localización.", _._("Aceptar"));
                        }
                    }
                }
                catch (Exception ex)
                {
                    await HandleException(ex);
                }
                finally
                {
                    IsBusy = false;
                    IsNotifying = false;

                    // The totals are recomputed here as well as in the change handler, so the
                    // displayed count and sum match the list after the attempt.
                    Total = Disponibles.Sum(d => d.ValorNeto);
                    Cantidad = Disponibles.Count;
                    base.RaisePropertyChanged("Total");
                    base.RaisePropertyChanged("TotalStr");
                    base.RaisePropertyChanged("Cantidad");

                    base.RaisePropertyChanged("IsNotifying");
                }
            }
        }

        /// <summary>
        /// Requests delivery for only the selected packages, after the user confirms, and then
        /// forces a sync. When nothing is selected, it shows a notice and never sets IsBusy.
        /// </summary>
        private async void DoSolicitarDomicilio()
        {
            if (IsBusy)
                return;

            if (Disponibles.Any(x => x.IsSelected))
            {
                try
                {
                    IsBusy = true;
                    var confirmar = await pageDialogService.DisplayAlertAsync(_._("Confirme"), _._("Seguro que desea solicitar domicilio de los paquetes seleccionados?"), _._("Confirmar"), _._("Cancelar"));

                    if (confirmar)
                    {
                        var paquetes = Disponibles
                            .Where(x => x.IsSelected)
                            .Select(x => x.RecepcionID)
                            .ToList();
                        await syncService.SolicitarDomicilio(new SolicitarDomicilioModel
                        {
                            EmpresaId = courierService.SysInfo.EmpresaID,
                            SessionId = courierService.SysInfo.UserSession,
                            Usuario = courierService.SysInfo.UserAccount,
                            Paquetes = paquetes
                        });

                        // The follow-up sync runs only after a confirmed request. If the request
                        // throws, HandleException reports the error and the sync is skipped.
                        await courierService.SyncDataAsync(true);
                    }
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
            else
            {
                await pageDialogService.DisplayAlertAsync(_._("Aviso"), _._("Debe seleccionar los paquetes para los cuales desea solicitar el domicilio."), _._("Aceptar"));
            }
        }

        /// <summary>
        /// Tapping a Recepcion marks it selected and makes it SelectedFactura; any other argument
        /// clears the selection. Only the tapped item's IsSelected changes, and other items keep
        /// their flag.
        /// </summary>
        private void DoToggleFacturaSelected(object ea)
        {
            Recepcion recepcion = (ea as ItemTappedEventArgs)?.ItemData as Recepcion;
            if (recepcion != null)
            {
                recepcion.IsSelected = true;
                this.SelectedFactura = recepcion;
                this.FacturaSelected = true;
            }
            else
            {
                this.SelectedFactura = null;
                this.FacturaSelected = false;
            }

            // Raising Disponibles makes bindings re-read the list, so the changed IsSelected can
            // show.
            base.RaisePropertyChanged("Disponibles");
            base.RaisePropertyChanged("FacturaSelected");
        }

        /// <summary>
        /// Clears the selected item's flag, then opens a payment page in the browser for its
        /// RecepcionID, passing the user's session as the user value.
        /// </summary>
        private async void DoPagarFactura()
        {
            if (this.SelectedFactura == null)
                return;

            this.SelectedFactura.IsSelected = false;

            var urlPago = "https://test.courier-payments.example/en/factura/?id=";

            // For example, RecepcionID 42 with session abc gives a URL ending in ?id=42&user=abc.
            var url = urlPago + this.SelectedFactura.RecepcionID + "&user=" + this.SysInfo.UserSession;

            var launchMode = DeviceInfo.Platform == DevicePlatform.iOS
                ? BrowserLaunchMode.External
                : BrowserLaunchMode.SystemPreferred;
            await Browser.OpenAsync(url, launchMode);
        }

        private void OnItemTapped(object ea)
        {
            // Taps on anything other than a Recepcion are ignored.
            Recepcion recepcion = (ea as ItemTappedEventArgs)?.ItemData as Recepcion;
            if (recepcion != null)
                ShowPaquetes(recepcion);
        }
        public DelegateCommand<object> ItemTappedCommand { get; set; }

        /// <summary>
        /// Ignores sender and args and recomputes from the whole collection; for example, items
        /// worth 10.5 and 4.5 give Total 15 and Cantidad 2. TotalStr is raised because it derives
        /// from Total, and SysInfo is raised so that its bindings refresh along with the data.
        /// </summary>
        private void Disponibles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Total = Disponibles.Sum(d => d.ValorNeto);
            Cantidad = Disponibles.Count;
            base.RaisePropertyChanged("Total");
            base.RaisePropertyChanged("TotalStr");
            base.RaisePropertyChanged("Cantidad");

            base.RaisePropertyChanged("SysInfo");
        }

        public DelegateCommand NotificaRetiroCommand { get; set; }

        public DelegateCommand PagarCommand { get; set; }

        public double Total { get; set; }

        /// <summary>
        /// N2 uses the current culture's separators with two decimals; for example, 1234.5 becomes
        /// $1,234.50 under an English culture.
        /// </summary>
        public string TotalStr => "$" + Total.ToString("N2");
        public int Cantidad { get; set; }

        public bool NotificarEnabled { get; set; }

        public bool PagarEnabled { get; set; }

        public bool DomicilioEnabled { get; set; }
        /// <summary>
        /// Holds live Realm results. The private setter means only the constructor and
        /// OnNewDataFetched can swap the instance.
        /// </summary>
        public IRealmCollection<Recepcion> Disponibles { get; private set; }

        /// <summary>
        /// The translator; text in this class is translated through calls of the form _._(text).
        /// </summary>
        public ITranslate _ { get; }

        /// <summary>
        /// Passes the Recepcion under the key RECEPCION_PARAM, which PaquetesPage must read with
        /// that same key.
        /// </summary>
        async void ShowPaquetes(Recepcion recepcion)
        {
            NavigationParameters p = new NavigationParameters();
            p.Add("RECEPCION_PARAM", recepcion);
            await this.navigationService.NavigateAsync(nameof(PaquetesPage), p);
        }

        public void Destroy()
        {
            // Detaches the handler from the current collection, so that collection stops calling
            // into this view model.
            this.Disponibles.CollectionChanged -= this.Disponibles_CollectionChanged;
        }

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            // Picks the first branch whose Codigo equals the user's locality, or null when none
            // matches.
            mainSuc = this.courierService.GetSucursales().FirstOrDefault(s => s.Codigo == this.SysInfo.UserLocalidad);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Every appearance triggers a forced sync, which the IsBusy check in DoForceRefesh
            // skips if a sync is already running.
            this.ForceRefreshCommand.Execute();
        }
    }
}
