/*
 * Backs the services screen: it loads the services collection from the courier service and opens a
 * tapped service's Url in a browser, with a launch mode chosen once from the device platform.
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
    public class ServiciosPageViewModel : BaseViewModel
    {
        public ServiciosPageViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Servicios";

            Servicios = courierService.GetServicios();

            // iOS gets the system-preferred browser and every other platform an external one; the
            // value is captured by the command lambda below.
            var launchMode = DeviceInfo.Platform == DevicePlatform.iOS ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External;

            ShowMoreCommand = new DelegateCommand<Servicio>(async (servicio) => await Browser.OpenAsync(servicio.Url, launchMode));
        }

        public IRealmCollection<Servicio> Servicios { get; private set; }
        public DelegateCommand<Servicio> ShowMoreCommand { get; private set; }
    }
}
