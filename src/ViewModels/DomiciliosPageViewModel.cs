/*
 * Backs a page that lists packages for which delivery was requested. The list is a live Realm
 * collection from the courier service, and the count and summed net value are recomputed whenever
 * it changes. Tapping an item opens its package page, and the refresh command forces a sync. When
 * the base class invokes OnNewDataFetched, the collection is fetched again and the change handler
 * is moved to it; Destroy detaches the handler.
 */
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
using System;
using System.Linq;
using System.Threading.Tasks;

namespace lanvaNix.ViewModels
{
    public class DomiciliosPageViewModel : BaseViewModel, IDestructible
    {
        readonly ISyncService syncService;
        public DomiciliosPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator
            , IPageDialogService pageDialogService, ISyncService syncService, ITranslate translate) : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Domicilio Solicitado";
            this.Domicilios = this.courierService.GetDomicilios();
            this.Domicilios.CollectionChanged += Domicilios_CollectionChanged;
            // This direct call with null args seeds Total and Cantidad; the handler reads only
            // Domicilios.
            this.Domicilios_CollectionChanged(this, null);
            ItemTappedCommand = new DelegateCommand<object>(OnItemTapped);
            this.syncService = syncService;
            this._ = translate;
            this.ShowProfileCommand = new DelegateCommand(() => { this.navigationService.NavigateAsync("PerfilPage"); });

            OnNewDataFetched = new Action(() =>
            {
                // The handler is unsubscribed first, so the replaced collection no longer raises
                // into it and Destroy detaches the instance in use.
                this.Domicilios.CollectionChanged -= Domicilios_CollectionChanged;
                this.Domicilios = courierService.GetDomicilios();
                this.Domicilios.CollectionChanged += Domicilios_CollectionChanged;
                base.RaisePropertyChanged("Domicilios");
            });

            this.ForceRefreshCommand = new DelegateCommand(async () =>
            {
                await DoForceRefesh();
            });
        }

        /// <summary>
        /// Errors from the forced sync are reported through HandleException instead of being thrown
        /// out of the command.
        /// </summary>
        private async Task DoForceRefesh()
        {
            try
            {
                await courierService.SyncDataAsync(true);
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
        }
        

        public DelegateCommand ShowProfileCommand { get; set; }

        public DelegateCommand ForceRefreshCommand { get; set; }


        

        private void OnItemTapped(object ea)
        {
            // Taps on anything other than a Recepcion are ignored.
            Recepcion recepcion = (ea as ItemTappedEventArgs)?.ItemData as Recepcion;
            if (recepcion != null)
                ShowPaquetes(recepcion);
        }
        public DelegateCommand<object> ItemTappedCommand { get; set; }

        private void Domicilios_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Recomputes from the whole list; for example, three items worth 5 each give Total 15
            // and Cantidad 3.
            Total = Domicilios.Sum(d => d.ValorNeto);
            Cantidad = Domicilios.Count;
            base.RaisePropertyChanged("Total");
            base.RaisePropertyChanged("Cantidad");
        }

        public double Total { get; set; }
        public int Cantidad { get; set; }
        public IRealmCollection<Recepcion> Domicilios { get; private set; }
        public ITranslate _ { get; }

        async void ShowPaquetes(Recepcion recepcion)
        {
            NavigationParameters p = new NavigationParameters();
            // Uses the same RECEPCION_PARAM key as the available-packages page, so PaquetesPage
            // receives a Recepcion from either page.
            p.Add("RECEPCION_PARAM", recepcion);
            await this.navigationService.NavigateAsync(nameof(PaquetesPage), p);
        }

        public void Destroy()
        {
            this.Domicilios.CollectionChanged -= this.Domicilios_CollectionChanged;
        }
    }
}
