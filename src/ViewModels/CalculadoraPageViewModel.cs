/*
 * Drives a rate-calculator page. It loads products from a live Realm collection and keeps the
 * product list and selection in step with that collection. On command it asks the service for rate
 * lines for the entered weight, FOB value and product code. The returned lines fill Tarifas, from
 * which totals and notices are summed, and the weight and FOB value are stored in Settings so the
 * page reopens with them. Destroy must be called to drop the collection subscription.
 */
using Acr.UserDialogs;
using lanvaNix.Helpers;
using lanvaNix.Models;
using lanvaNix.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace lanvaNix.ViewModels
{
    public class CalculadoraPageViewModel : BaseViewModel, IDestructible
    {
        /// <summary>
        /// Live query result, kept as a field so the change handler can re-read it and Destroy can
        /// unsubscribe from the same instance.
        /// </summary>
        IRealmCollection<Producto> realmProducts;
        public ObservableCollection<TarifaDTO> Tarifas { get; set; } = new ObservableCollection<TarifaDTO>();

        public CalculadoraPageViewModel(LanvaNixService courierService,
                                    INavigationService navigationService,
                                    IEventAggregator eventAggegator,
                                    IPageDialogService pageDialogService)
            : base(courierService, navigationService, eventAggegator, pageDialogService)
        {
            Title = "Calculadora";
            CalculaTarifaCommand = new DelegateCommand(DoCalculaTarifa);
            // The command is disabled while IsBusy is true and is re-evaluated whenever IsNotBusy
            // changes.
            CalculaTarifaCommand.ObservesCanExecute(() => IsNotBusy);
            // Restores the inputs of the last successful calculation.
            Libras = Settings.CalculadoraLibras;
            ValorFOB = Settings.CalculadoraValorFOB;
            realmProducts = courierService.GetProductos();
            Productos = realmProducts.ToList();
            HasProductos = Productos.Any();
            if (HasProductos)
            {
                // Defaults the selection to the first product; with no products Producto stays
                // null.
                Producto = Productos.First();
            }
            realmProducts.CollectionChanged += RealmProducts_CollectionChanged;
        }

        private void RealmProducts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds the snapshot list on every change rather than applying the event's
            // individual changes.
            Productos = realmProducts.ToList();
            HasProductos = Productos.Any();
            if (HasProductos)
            {
                // Keeps the selection by Codigo, taking the matching object from the new list; if
                // nothing was selected or the code vanished, it falls back to the first product.
                // For example, with code A selected, a new list B, A yields A, while B, C yields
                // B.
                Producto = Producto == null || !Productos.Any(x => x.Codigo == Producto.Codigo) 
                    ? Productos.First() 
                    : Productos.FirstOrDefault(x => x.Codigo == Producto.Codigo);
            }
            else
            {
                Producto = null;

            }
            // These are plain auto-properties, so bindings learn of the change only through these
            // explicit notifications.
            RaisePropertyChanged(nameof(Producto));
            RaisePropertyChanged(nameof(Productos));
            RaisePropertyChanged(nameof(HasProductos));
        }

        public Producto Producto { get; set; }

        public bool HasProductos { get; private set; }

        public List<Producto> Productos { get; private set; }

        private async void DoCalculaTarifa()
        {
            // Returns at once if a calculation is already running.
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                // With no product selected, an empty code is sent.
                var tarifas = await courierService.CalculaTarifa(Libras, ValorFOB, Producto?.Codigo??string.Empty);
                Tarifas.Clear();
                foreach (var tarifa in tarifas)
                {
                    Tarifas.Add(tarifa);
                }
                CalculaTotales();
                // Inputs are saved only after the request succeeds; a request that throws leaves
                // Tarifas and the stored inputs as they were.
                Settings.CalculadoraLibras = Libras;
                Settings.CalculadoraValorFOB = ValorFOB;

            }
            catch (System.Exception ex)
            {
                await HandleException(ex);
            }
            finally
            {
                // Reset in every case so the command becomes executable again.
                IsBusy = false;
            }
                    
        }

        /// <summary>
        /// Computed on read, so its change is announced from CalculaTotales rather than on each
        /// Tarifas edit.
        /// </summary>
        public bool HasData { get => Tarifas.Any(); }
        private void CalculaTotales()
        {
            Subtotal = Tarifas.Sum(x => x.Bruto);
            Impuestos = Tarifas.Sum(x => x.Impuesto);
            Descuentos = Tarifas.Sum(x => x.Descuento);
            Total = Tarifas.Sum(x => x.Neto);
            // Takes the currency of the first line; with no lines, or a null MonedaID on the first
            // line, it falls back to RD$.
            var mon = Tarifas.Select(x => x.MonedaID).Distinct().FirstOrDefault() ?? "RD$";
            AvisoCourier = $"*Valores en {mon}, sujetos a cambios";
            // For example, a ValorFOB of 250 sets the customs notice, while exactly 200 leaves it
            // empty.
            AvisoAduana = ValorFOB > 200 ? "*FOB excede US$200.00 aplica cargo aduana." : string.Empty;
            RaisePropertyChanged(nameof(Subtotal));
            RaisePropertyChanged(nameof(Impuestos));
            RaisePropertyChanged(nameof(Descuentos));
            RaisePropertyChanged(nameof(Total));
            RaisePropertyChanged(nameof(AvisoCourier));
            RaisePropertyChanged(nameof(AvisoAduana));
            RaisePropertyChanged(nameof(HasData));
        }

        public void Destroy()
        {
            // Detaches the handler registered in the constructor so the Realm collection stops
            // calling into this view model after the page is gone.
            realmProducts.CollectionChanged -= RealmProducts_CollectionChanged;
        }

        public double Libras { get; set; }
        public double ValorFOB { get; set; }
        public DelegateCommand CalculaTarifaCommand { get; private set; }

        public double Subtotal { get; set; }
        public double Descuentos { get; set; }
        public double Impuestos { get; set; }
        public double Total { get; set; }
        
        public string AvisoAduana { get; set; }
        public string AvisoCourier { get; set; }


    }
}
