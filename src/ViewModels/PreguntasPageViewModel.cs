/*
 * Backs the questions page: the constructor takes the question collection from the service once,
 * and ShowMoreCommand opens a tapped question's Url in the browser.
 */
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace lanvaNix.ViewModels
{
    public class PreguntasPageViewModel : BaseViewModel
    {
        public PreguntasPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Preguntas";

            // As a Realm collection it notifies bound lists when its records change, so later
            // syncs show without assigning it again.
            Preguntas = courierService.GetPreguntas();

            // On iOS this is the system's preferred in-app browser; elsewhere it is an external
            // browser app.
            var launchMode = DeviceInfo.Platform == DevicePlatform.iOS ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External;

            // The command parameter is the tapped Pregunta, whose Url is opened.
            ShowMoreCommand = new DelegateCommand<Pregunta>(async (pregunta) => await Browser.OpenAsync(pregunta.Url, launchMode));
        }

        public IRealmCollection<Pregunta> Preguntas { get; private set; }
        public DelegateCommand<Pregunta> ShowMoreCommand { get; private set; }
    }
}
