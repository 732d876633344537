/*
 * Lists the Recepcion records returned by GetRetenidos as a live Realm collection and keeps
 * IsEmpty in step with it through a CollectionChanged handler that Destroy removes. Tapping an
 * item offers two actions, viewing its packages or registering a post-alert, and both navigate
 * with the Recepcion under RECEPCION_PARAM. Coming back with NEEDS_REFRESH makes Initialize ask
 * the service to refresh.
 */
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace lanvaNix.ViewModels
{
    public class PostAlertasPageViewModel : BaseViewModel, IDestructible
    {
        public IRealmCollection<Recepcion> Retenidos { get; private set; }
        public DelegateCommand<object> ItemTappedCommand { get; private set; }

        public PostAlertasPageViewModel(LanvaNixService courierService, INavigationService navigationService,
            IEventAggregator eventAggegator, IPageDialogService pageDialogService) : base(courierService,
            navigationService, eventAggegator, pageDialogService)
        {
            Title = "Sin Factura";
            Retenidos = courierService.GetRetenidos();
            // IsEmpty is set once here and is then recomputed only by the change handler.
            IsEmpty = !Retenidos.Any();
            Retenidos.CollectionChanged += Retenidos_CollectionChanged;
            ItemTappedCommand = new DelegateCommand<object>(OnItemTapped);
        }

        private void Retenidos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsEmpty = !Retenidos.Any();
            // Besides IsEmpty, a change notification for SysInfo is raised so that bindings on it
            // are re-read.
            RaisePropertyChanged("SysInfo");
        }

        async void OnItemTapped(object ea)
        {
            // Only Syncfusion ItemTappedEventArgs carrying a Recepcion get through; anything else,
            // including null, returns before the action sheet is shown.
            var recepcion = (ea as Syncfusion.ListView.XForms.ItemTappedEventArgs)?.ItemData as Recepcion;
            if (recepcion == null) return;
            string result = await pageDialogService.DisplayActionSheetAsync(StringResources.Seleccione, StringResources.Cancelar, null, StringResources.RegistrarPostAlerta, StringResources.VerDetalle);

            // Cancelling or dismissing the sheet matches neither option, so nothing happens.
            if (result == StringResources.VerDetalle)
            {
                await ShowPaquetes(recepcion);
            }

            if (result == StringResources.RegistrarPostAlerta)
            {
                await PostAlertaPaquete(recepcion);
            }
        }

        private async Task ShowPaquetes(Recepcion recepcion)
        {
            NavigationParameters p = new NavigationParameters { { "RECEPCION_PARAM", recepcion } };
            await navigationService.NavigateAsync("PaquetesPage", p);
        }

        private async Task PostAlertaPaquete(Recepcion recepcion)
        {
            NavigationParameters p = new NavigationParameters { { "RECEPCION_PARAM", recepcion } };
            await navigationService.NavigateAsync("PostAlertaPage", p);
        }

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            // The refresh happens only on back navigation with NEEDS_REFRESH, as sent after a
            // successful alert.
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("NEEDS_REFRESH"))
                {
                    courierService.ForceRefresh();
                }
            }
        }

        public void Destroy()
        {
            // Unsubscribing stops the collection from calling into this view model after the page
            // is destroyed.
            Retenidos.CollectionChanged -= Retenidos_CollectionChanged;
        }
    }
}
