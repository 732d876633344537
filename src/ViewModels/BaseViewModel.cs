using System;
using System.Net.Http;
using System.Threading.Tasks;
using lanvaNix.Helpers;
using lanvaNix.Models;
using lanvaNix.Services;
using Microsoft.AppCenter.Crashes;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;
using Xamarin.Forms.OpenWhatsApp;

namespace lanvaNix.ViewModels
{
    /// <summary>
    /// Base of every page's view model: the services, the busy and refreshing state, the chat with
    /// the company and the handling of errors.
    /// </summary>
    public class BaseViewModel : BindableBase, IInitialize, IPageLifecycleAware
    {
        protected readonly LanvaNixService courierService;
        protected readonly INavigationService navigationService;
        protected readonly IEventAggregator eventAggegator;
        protected readonly IPageDialogService pageDialogService;

        private string title = string.Empty;
        private bool isBusy;
        private bool isRefreshing;
        private bool isEmpty;

        public BaseViewModel(LanvaNixService courierService, INavigationService navigationService, IEventAggregator eventAggegator, IPageDialogService pageDialogService)
        {
            this.courierService = courierService;
            this.navigationService = navigationService;
            this.eventAggegator = eventAggegator;
            this.pageDialogService = pageDialogService;

            // El chat solo se ofrece cuando la empresa tiene teléfono de ventas.
            ChatIconText = string.IsNullOrEmpty(courierService.GetEmpresa()?.TelefonoVentas) ? null : "\uF232";
            OpenChatCommand = new DelegateCommand(DoOpenChat);

            eventAggegator.GetEvent<DataFetchingChangedEvent>().Subscribe(OnDataFetchingChanged);
        }

        /// <summary>
        /// Runs when a fetch of new data ends, so each page can refresh what it shows.
        /// </summary>
        protected Action OnNewDataFetched { get; set; }

        public SystemInfo SysInfo => courierService.SysInfo;

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                if (SetProperty(ref isBusy, value))
                    RaisePropertyChanged(nameof(IsNotBusy));
            }
        }

        public bool IsNotBusy => !IsBusy;

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (SetProperty(ref isRefreshing, value))
                    RaisePropertyChanged(nameof(IsNotRefreshing));
            }
        }

        public bool IsNotRefreshing => !IsRefreshing;

        public bool IsEmpty
        {
            get => isEmpty;
            set => SetProperty(ref isEmpty, value);
        }

        public string ChatIconText { get; protected set; }

        public DelegateCommand OpenChatCommand { get; protected set; }

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual void OnAppearing()
        {
        }

        public virtual void OnDisappearing()
        {
        }

        private void OnDataFetchingChanged(bool fetching)
        {
            IsRefreshing = fetching;
            if (!fetching)
            {
                OnNewDataFetched?.Invoke();
            }
        }

        /// <summary>
        /// Opens WhatsApp with the company's sales phone, leaving a greeting on the clipboard when
        /// the user is signed in.
        /// </summary>
        private async void DoOpenChat()
        {
            if (ChatIconText == null)
                return;

            try
            {
                if (SysInfo.IsLogged)
                {
                    await Clipboard.SetTextAsync($"Saludos, es {SysInfo.UserName}, cuenta: {SysInfo.UserAccount}.");
                }
                Chat.Open(courierService.GetEmpresa().TelefonoVentas, null);
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
        }

        /// <summary>
        /// Reports the error and tells the user; a failed request gets the network message.
        /// </summary>
        protected async Task HandleException(Exception ex)
        {
            Crashes.TrackError(ex);
            var message = ex is HttpRequestException ? StringResources.NetworkErrorText : ex.Message;
            await pageDialogService.DisplayAlertAsync(StringResources.Alerta, message, StringResources.Aceptar);
        }
    }
}
