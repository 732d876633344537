/*
 * Backs the receptions screen: it loads the receptions collection from the courier service,
 * exposes commands to open the profile page and to force a sync, and on a list tap passes the
 * tapped reception to the packages page. A callback stored in OnNewDataFetched re-reads the
 * collection and tells bindings that Recepciones and SysInfo changed.
 */
using Acr.UserDialogs;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Syncfusion.ListView.XForms;
using System;

namespace lanvaNix.ViewModels
{
    public class RecepcionesPageViewModel : BaseViewModel
    {
        public DelegateCommand ForceRefreshCommand { get; set; }
        public DelegateCommand ShowProfileCommand { get; set; }
        public bool ShowProgress { get; private set; }

        public RecepcionesPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Recepciones";

            Recepciones = courierService.GetRecepciones();

            RecepcionSelectedCommand = new DelegateCommand<object>(RecepcionTapped);

            ShowProgress = false;

            ShowProfileCommand = new DelegateCommand(() =>
                                                     {
                                                         this.navigationService.NavigateAsync("PerfilPage");
                                                     });

            // Recepciones has a plain auto-property setter that raises no notification, so after
            // the reload both change events are raised by hand or bound views would keep the old
            // collection.
            OnNewDataFetched = () =>
            {
                Recepciones = courierService.GetRecepciones();
                RaisePropertyChanged(nameof(Recepciones));
                RaisePropertyChanged(nameof(SysInfo));
            };

            // The sync is awaited inside try so a failure goes to HandleException instead of
            // escaping the async void lambda, where no caller could catch it.
            ForceRefreshCommand = new DelegateCommand(async () =>
                                                      {
                                                          try
                                                          {
                                                              await courierService.SyncDataAsync(true);
                                                          }
                                                          catch (Exception ex)
                                                          {
                                                              await HandleException(ex);
                                                          }
                                                      });
        }

        private void RecepcionTapped(object ea)
        {
            // The command parameter arrives as object, so the pattern match skips any argument
            // that is null, is not ItemTappedEventArgs, or whose ItemData is not a Recepcion; in
            // those cases nothing navigates.
            if ((ea as ItemTappedEventArgs)?.ItemData is Recepcion recepcion)
                ShowPaquetes(recepcion);
        }

        public DelegateCommand<object> RecepcionSelectedCommand { get; private set; }

        public IRealmCollection<Recepcion> Recepciones { get; private set; }

        private async void ShowPaquetes(Recepcion recepcion)
        {
            // The tapped reception is handed to the packages page under the RECEPCION_PARAM key.
            var np = new NavigationParameters { { "RECEPCION_PARAM", recepcion } };

            await navigationService.NavigateAsync("PaquetesPage", np);
        }
    }
}
