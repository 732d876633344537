/*
 * Backs an account-statement page. On each appearance it loads statement rows from the courier
 * service, stores them as a list, and computes their balance total and empty state. The chosen row
 * is held in SelectedFactura, whose setter also announces the derived FacturaSelected flag. A
 * payment URL can be built from the selected row's Documento and the user's session.
 */
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;

namespace lanvaNix.ViewModels
{
    public class EstadoCuentaPageViewModel : BaseViewModel
    {
        readonly ISyncService syncService;
        readonly IAppInfo appInfo;
        private EstadoDto _selectedFactura;
        public EstadoCuentaPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator
            , IPageDialogService pageDialogService, ITranslate translate, ISyncService syncService, IAppInfo appInfo) 
            : base(courierService, navigationService, eventAggegator, pageDialogService )
        {
            ShowFacturaCommand = new DelegateCommand<EstadoDto>(DoShowFactura);

            this.syncService = syncService;
            this.appInfo = appInfo;
            Title = translate._("Estado de Cuenta");
        }

        private async void DoPagarFactura()
        {
            if (this.SelectedFactura == null)
                return;

            // The row's Documento serves as the id; for example, Documento F-10 with session s1
            // gives a URL ending in ?id=F-10&user=s1.
            var url = "https://test.courier-payments.example/en/factura/?id=" + this.SelectedFactura.Documento + "&user=" + this.SysInfo.UserSession;

            var launchMode = DeviceInfo.Platform == DevicePlatform.iOS
                ? BrowserLaunchMode.External
                : BrowserLaunchMode.SystemPreferred;
            await Browser.OpenAsync(url, launchMode);
        }

        public bool ShowPagarButton { get; set; } = false;

        public bool FacturaSelected => this.SelectedFactura != null;

        public EstadoDto SelectedFactura
        {
            get => this._selectedFactura;
            // FacturaSelected is computed from this field and has no notification of its own, so
            // the setter raises it here.
            set 
            {
                this._selectedFactura = value;
                base.RaisePropertyChanged("FacturaSelected");
                base.RaisePropertyChanged("SelectedFactura");
            } 
        }

        public DelegateCommand PagarFacturaCommand { get; set; }

        public List<EstadoDto> EstadoCuenta { get; set; }

        public override void OnAppearing()
        {
            base.OnAppearing();

            this.LoadEstado();
        }

        private async void DoShowFactura(EstadoDto estadoDto)
        {
        }

        public DelegateCommand<EstadoDto> ShowFacturaCommand { get; set; }

        public double Total { get; set; }

        /// <summary>
        /// False both before the first load and when the load returned no rows.
        /// </summary>
        public bool HasData => EstadoCuenta != null && EstadoCuenta.Any();

        /// <summary>
        /// IsBusy prevents a second load if the page reappears mid-request. The result is copied
        /// into a new list, and IsEmpty and Total are set from it; for example, balances 100 and
        /// -30 give Total 70. HasData is raised because it derives from EstadoCuenta. On error, the
        /// previous list stays in place because it is replaced only after the load and copy
        /// succeed.
        /// </summary>
        async void LoadEstado()
        {
            if (IsBusy) return;

            try
            {
                IsBusy = true;
                var cxc = await this.courierService.GetEstado();

                EstadoCuenta = new List<EstadoDto>(cxc);
                IsEmpty = !EstadoCuenta.Any();
                Total = EstadoCuenta.Sum(x => x.Balance);
                base.RaisePropertyChanged("EstadoCuenta");
                base.RaisePropertyChanged("HasData");
                base.RaisePropertyChanged("Total");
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
    }
}
