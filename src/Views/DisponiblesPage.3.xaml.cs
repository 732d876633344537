using lanvaNix.Infraestructure.Resources;
using lanvaNix.ViewModels;
using Prism.Ioc;
using Prism.Navigation;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using System;
using System.Linq;
using Xamarin.Essentials;
namespace lanvaNix.Views
{
    public partial class DisponiblesPage : ContentPage
    {
        public DisponiblesPage()
        {
            InitializeComponent();
            // The view model comes from the Prism container, not from a navigation-time
            // ViewModelLocator, so every page instance resolves its own IDisponiblesPageViewModel
            // here.
            BindingContext = ((Prism.PrismApplicationBase)Application.Current).Container.Resolve<IDisponiblesPageViewModel>();
            // This subscription lives on a static event and is never removed in the code shown, so
            // the page stays reachable for as long as the app runs.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only reloads when no data has been bound yet, so a list that loaded earlier is not
            // refetched on a later connection change.
            if (listView.ItemsSource == null)
                ReloadItemsSource();
        }
        private void ListView_GroupExpanded(object sender, GroupExpandCollapseChangedEventArgs e)
        {
            // Only the first group in the event is forwarded; its key is passed as a string, or
            // null when the key is null.
            var itemInfo = e.Groups[0];
            (BindingContext as IDisponiblesPageViewModel).SetGroupExpanded(itemInfo.Key?.ToString(), true);
        }

        private void ListView_GroupCollapsed(object sender, GroupExpandCollapseChangedEventArgs e)
        {
            var itemInfo = e.Groups[0];
            (BindingContext as IDisponiblesPageViewModel).SetGroupExpanded(itemInfo.Key?.ToString(), false);
        }
        /// <summary>
        /// Data is requested on every appearance, so returning to the page reloads the list.
        /// </summary>
        protected override void OnAppearing()
        {
            (BindingContext as IDisponiblesPageViewModel).CargarDatosCommand.Execute(null);
        }

        private void OMitirGrupo(object sender, System.EventArgs e)
        {
            var item = (sender as Xamarin.Forms.Button).BindingContext;
            var otp = (item as OTP);
            OnPickedAction(otp);
        }

        private void ListViewMultiple_GroupTapped(object sender, GroupTappedEventArgs e)
        {
            if (e.Key == RTipo.Costura)
            {
                (BindingContext as IDisponiblesPageViewModel).ActualizarCostura();
            }
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (listView.ItemsSource != null)
                {
                    if (string.IsNullOrEmpty(e.NewTextValue))
                    {
                        // Clearing the filter needs RefreshFilter as well; without it the list
                        // keeps showing the previously filtered rows.
                        listView.DataSource.Filter = null;
                        listView.DataSource.RefreshFilter();
                    }
                    else
                    {
                        FilterBy();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void FilterBy()
        {
            try
            {
                // Each test upper-cases both sides, so matching ignores case; a null field in any
                // OTP throws inside the filter.
                listView.DataSource.Filter = ((obj) =>
                {
                    if (obj is OTP)
                    {
                        var data = obj as OTP;
                        return data.Imei.ToUpper().Contains(searchBar.Text.Trim().ToUpper())
                            || data.Referencia.ToUpper().Contains(searchBar.Text.Trim().ToUpper())
                            || data.Rcompania.Nombre.ToUpper().Contains(searchBar.Text.Trim().ToUpper())
                            || data.Rcama.ToUpper().Contains(searchBar.Text.Trim().ToUpper())
                            || data.RfolioCama.ToUpper().Contains(searchBar.Text.Trim().ToUpper());
                    }
                    else
                        return (obj as OTP).Numero.ToUpper().Contains(searchBar.Text.ToUpper());
                });
                listView.DataSource.RefreshFilter();
            }
            catch (Exception ex)
            {

            }
        }

        private void ReloadItemsSource()
        {
            (BindingContext as IDisponiblesPageViewModel).CargarDatosCommand.Execute(null);
        }
    }
}
