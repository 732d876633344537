using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lanvaNix.ViewModels;
using lanvaNix.Services;

using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using lanvaNix.Interface;

namespace lanvaNix.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {

        /// <summary>
        /// Builds the list in code: a fixed-height footer, entries sorted newest first by
        /// FechaHora, and both templates set once here.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            listView.FooterSize = 50;
            listView.PreventAutoHeightAndWidth = true;
            // Sorting runs in the list's DataSource, so entries stay ordered by FechaHora
            // descending whatever order the bound collection holds.
            listView.DataSource.SortDescriptors.Add(
                new SortDescriptor
                {
                    PropertyName = "FechaHora",
                    Direction = ListSortDirection.Descending
                });

            listView.FooterTemplate = new DataTemplate(LoadFooterTemplate);
            listView.ItemTemplate = new DataTemplate(LoadDataTemplate);
        }

        private object LoadDataTemplate()
        {
            var image = new Image
            {
                Aspect = Aspect.AspectFill,
            };

            // Each entry is drawn only as its ImagenId picture.
            image.SetBinding(Image.SourceProperty, "ImagenId");

            return image;
        }

       

        private object LoadFooterTemplate()
        {
            var frameGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 20,
                Padding = new Thickness(0, 20, 0, 0)
            };

            frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var activityIndicator = new SfBusyIndicator
            {

                AnimationType = AnimationTypes.SingleCircle,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,

                HeightRequest = 100,
                TextColor = Color.Transparent,
                Foreground = Color.Red,
                WidthRequest = 100,
            };

            // IsLoading is resolved against the footer's binding context, not against an entry.
            activityIndicator.SetBinding(SfBusyIndicator.IsBusyProperty, "IsLoading");

            var label = new Label
            {
                Text = "Cargando más elementos...",
                TextColor = Color.Black
            };

            // The label binds to IsLoading as well, so the note shows and hides together with the
            // spinner.
            label.SetBinding(IsVisibleProperty, "IsLoading");

            frameGrid.Children.Add(activityIndicator);

            frameGrid.Children.Add(label);

            Grid.SetRow(activityIndicator, 0);

            Grid.SetRow(label, 1);

            return frameGrid;
        }
    }
}
