// Stand-in for Prism.Forms' application base (Prism.PrismApplicationBase) and page dialogs
// (Prism.Services.IPageDialogService, shown through the main page's own DisplayAlert/DisplayActionSheet).
using System;
using System.Threading.Tasks;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Prism.Unity;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public abstract class PrismApplicationBase : Application
    {
        readonly IPlatformInitializer platformInitializer;
        IContainerExtension containerExtension;

        protected PrismApplicationBase(IPlatformInitializer platformInitializer = null)
        {
            this.platformInitializer = platformInitializer;
            ConfigureViewModelLocator();
            containerExtension = CreateContainerExtension();
            // Registers only the event aggregator, navigation and page dialog services, where
            // Prism's base also registers others such as its device service and module manager.
            RegisterRequiredTypes(containerExtension);
            platformInitializer?.RegisterTypes(containerExtension);
            RegisterTypes(containerExtension);
            containerExtension.FinalizeExtension();
            NavigationService = new PageNavigationService(containerExtension);
            OnInitialized();
        }

        public IContainerProvider Container => containerExtension;

        protected INavigationService NavigationService { get; set; }

        protected abstract IContainerExtension CreateContainerExtension();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerRegistry.Register<INavigationService, PageNavigationService>();
            containerRegistry.RegisterSingleton<IPageDialogService, PageDialogService>();
        }

        /// <summary>View models come from the container, each with the navigation service of its page.</summary>
        protected virtual void ConfigureViewModelLocator()
        {
            ViewModelLocationProvider.SetDefaultViewModelFactory((view, type) =>
            {
                if (!(view is Page page) || !(Container is PrismContainerExtension unity))
                    return Container.Resolve(type);
                var navigationService = new PageNavigationService(Container) { Page = page };
                return unity.Instance.Resolve(type, new DependencyOverride<INavigationService>(navigationService));
            });
        }
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
    }

    public class PageDialogService : IPageDialogService
    {
        static Page MainPage => Application.Current.MainPage;

        public Task DisplayAlertAsync(string title, string message, string cancelButton) =>
            MainPage.DisplayAlert(title, message, cancelButton);

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton) =>
            MainPage.DisplayAlert(title, message, acceptButton, cancelButton);

        public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons) =>
            MainPage.DisplayActionSheet(title, cancelButton, destroyButton, otherButtons);
    }
}
