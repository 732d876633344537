/*
 * Backs the home page. It loads banners and news from the service as Realm collections, and its
 * commands navigate to the reception, available, retained and delivery pages. Tapping a news item
 * opens its detail page. The view model listens to the banner collection so the carousel
 * auto-plays only when more than one banner exists. Destroy detaches that listener.
 */
using lanvaNix.Models;
using lanvaNix.Services;
using lanvaNix.Themes;
using lanvaNix.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Internals;


namespace lanvaNix.ViewModels
{
    public class MainPageViewModel : BaseViewModel, IDestructible
    {
        public IRealmCollection<Noticia> Noticias { get; set; }
        public IRealmCollection<Banner> Banners { get; set; }
        public DelegateCommand ShowRecepcionesCommand { get; private set; }
        public DelegateCommand ShowDisponiblesCommand { get; private set; }
        public DelegateCommand ShowRetenidosCommand { get; private set; }
        public DelegateCommand ShowDomiciliosCommand { get; private set; }
        public bool ShowRetenidos { get; set; } = true;

        public MainPageViewModel(
            LanvaNixService courierService,
            INavigationService navigationService,
            IEventAggregator eventAggregator,
            IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggregator, pageDialogService)
        {
            Title = "Inicio";
            // Realm collections raise CollectionChanged when the stored data changes. The handler
            // attached below depends on that to keep ShouldAutoPlay current.
            Banners = courierService.GetBanners();
            Noticias = courierService.GetNoticias();

            NoticiaTappedCommand = new DelegateCommand<object>(OnNoticiaTapped);

            Banners.CollectionChanged += Banners_CollectionChanged;
            ShowDisponiblesCommand = new DelegateCommand(async () => await navigationService.NavigateAsync("DisponiblesPage"));
            ShowRecepcionesCommand = new DelegateCommand(async () => await navigationService.NavigateAsync("RecepcionesPage"));
            ShowRetenidosCommand = new DelegateCommand(async () => await navigationService.NavigateAsync("PostAlertasPage"));
            ShowDomiciliosCommand = new DelegateCommand(async () => await navigationService.NavigateAsync("DomiciliosPage"));

            // Actualizar Carrusel de imágenes
            Banners_CollectionChanged(this, null);

            // Re-raising SysInfo whenever this callback runs makes bindings on SysInfo re-read its
            // values.
            OnNewDataFetched = () => RaisePropertyChanged(nameof(SysInfo));
        }

        private void OnNoticiaTapped(object ea)
        {
            // The cast yields null for anything other than the Syncfusion tap arguments. The
            // pattern check then also skips taps whose item is not a Noticia.
            var tapEvent = ea as Syncfusion.ListView.XForms.ItemTappedEventArgs;

            if (tapEvent?.ItemData is Noticia sel)
                DoShowNoticia(sel);
        }

        public DelegateCommand<object> NoticiaTappedCommand { get; private set; }

        public bool ShouldAutoPlay { get; private set; }

        private void Banners_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Auto-play turns on only from two banners upward. With 0 or 1 banner it is false, and
            // with 3 it is true. The arguments are never read, so the constructor's call with null
            // is fine.
            ShouldAutoPlay = Banners.Count > 1;
            RaisePropertyChanged(nameof(ShouldAutoPlay));
        }

        /// <summary>
        /// This is async void, so a failure in the navigation is not caught here.
        /// </summary>
        private async void DoShowNoticia(Noticia noticia)
        {
            var navParam = new NavigationParameters {
                { "NOTICIA_PARAM", noticia }
            };
            // The key NOTICIA_PARAM must match the one read in
            // NoticiaDetallePageViewModel.Initialize.
            await navigationService.NavigateAsync(nameof(NoticiaDetallePage), navParam);
        }

        public void Destroy()
        {
            // Quitar el handler del collectionchanged en Destroy, por si el objeto
            // no es 'garbage-collected' y el handler queda añadido, 
            // mandando a llamar el método.
            Banners.CollectionChanged -= Banners_CollectionChanged;
        }
    }
}
