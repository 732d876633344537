/*
 * Shows one news item received through navigation. Its command opens the item's Url in a browser,
 * choosing the launch mode by platform.
 */
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;

namespace lanvaNix.ViewModels
{
    public class NoticiaDetallePageViewModel : BaseViewModel
    {
        public Noticia Noticia { get; private set; }

        public NoticiaDetallePageViewModel(
            LanvaNixService courierService,
            INavigationService navigationService,
            IEventAggregator eventAggegator,
            IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Detalle Noticia";
            // iOS uses SystemPreferred and every other platform uses External. The mode is chosen
            // once, at construction.
            BrowserLaunchMode launchMode = DeviceInfo.Platform == DevicePlatform.iOS ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External;
            // Noticia is read when the command runs, so it needs Initialize to have set it first.
            ShowMoreCommand = new DelegateCommand(async () => await Browser.OpenAsync(Noticia.Url, launchMode));
        }

        public DelegateCommand ShowMoreCommand { get; set; }

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            // If the key is missing, Noticia stays null.
            if (parameters.ContainsKey("NOTICIA_PARAM")) {
                Noticia = parameters["NOTICIA_PARAM"] as Noticia;
                RaisePropertyChanged(nameof(Noticia));
            }
        }
    }
}
