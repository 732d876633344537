/*
 * Backs a history query page. The user picks a date range, which defaults to the span from one
 * month ago up to today. The search command fetches reception records for that range from the
 * service into Recepciones, and any error is passed to HandleException.
 */
using Acr.UserDialogs;
using lanvaNix.Helpers;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;

namespace lanvaNix.ViewModels
{
    public class ConsultaHistoricaPageViewModel : BaseViewModel
    {
        public DateTime Desde { get; set; }
        public DateTime Hasta { get; set; }


        public ConsultaHistoricaPageViewModel(LanvaNixService courierService,
                                    INavigationService navigationService,
                                    IEventAggregator eventAggegator,
                                    IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Consulta Histórica";

            // Date strips the time, so both bounds fall at midnight, and the start is the same day
            // one month earlier.
            Desde = DateTime.Now.Date.AddMonths(-1);
            Hasta = DateTime.Now.Date;
            SearchCommand = new DelegateCommand(DoSearch);
            // This keeps searches from overlapping, since DoSearch sets IsBusy but does not check
            // it.
            SearchCommand.ObservesCanExecute(() => IsNotBusy);
        }

        private async void DoSearch()
        {
            try
            {
                IsBusy = true;
                var recs = await courierService.GetHistoria(Desde, Hasta);
                // A new list replaces the old one and is announced explicitly, because the
                // auto-property raises no notification itself.
                Recepciones = new List<RecepcionDto>(recs);
                RaisePropertyChanged(nameof(Recepciones));

            }
            catch (System.Exception ex)
            {
                await HandleException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        public DelegateCommand SearchCommand { get; set; }
        public List<RecepcionDto> Recepciones { get; set; }
    }
}
