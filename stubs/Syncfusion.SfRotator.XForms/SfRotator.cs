// Stand-in for Syncfusion SfRotator (Syncfusion.SfRotator.XForms): a ContentView whose content is a
// StackLayout with one view per item of ItemsSource (made by ItemTemplate, the item as BindingContext),
// all shown at once and rebuilt when the source or template changes. Auto play and swiping are stored.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfRotator.XForms
{
    public enum NavigationDirection { Horizontal, Vertical }

    public class SfRotator : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindableProperty.BindingPropertyChangedDelegate changed = null) =>
            BindableProperty.Create(name, typeof(T), typeof(SfRotator), defaultValue, propertyChanged: changed);

        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), changed: (b, o, n) => ((SfRotator)b).OnItemsSourceChanged(n as IEnumerable));
        public static readonly BindableProperty ItemTemplateProperty = Create<DataTemplate>(nameof(ItemTemplate), changed: (b, o, n) => ((SfRotator)b).Rebuild());
        /// <summary>
        /// These settings are only stored. Nothing here moves between items, whereas the Syncfusion
        /// rotator shows one item at a time, advances on its own every NavigationDelay milliseconds
        /// when EnableAutoPlay is true, and offers a SelectedIndex that this stub lacks.
        /// </summary>
        public static readonly BindableProperty EnableAutoPlayProperty = Create(nameof(EnableAutoPlay), false);
        public static readonly BindableProperty EnableSwipingProperty = Create(nameof(EnableSwiping), true);
        public static readonly BindableProperty NavigationDelayProperty = Create(nameof(NavigationDelay), 2000);
        public static readonly BindableProperty NavigationDirectionProperty = Create(nameof(NavigationDirection), NavigationDirection.Horizontal,
            (b, o, n) => ((SfRotator)b).panel.Orientation = (NavigationDirection)n == NavigationDirection.Horizontal ? StackOrientation.Horizontal : StackOrientation.Vertical);

        readonly StackLayout panel = new StackLayout { Spacing = 0, Orientation = StackOrientation.Horizontal };
        INotifyCollectionChanged observedSource;

        public SfRotator()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            Content = panel;
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public bool EnableAutoPlay { get => (bool)GetValue(EnableAutoPlayProperty); set => SetValue(EnableAutoPlayProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }
        public int NavigationDelay { get => (int)GetValue(NavigationDelayProperty); set => SetValue(NavigationDelayProperty, value); }
        public NavigationDirection NavigationDirection { get => (NavigationDirection)GetValue(NavigationDirectionProperty); set => SetValue(NavigationDirectionProperty, value); }

        void OnItemsSourceChanged(IEnumerable source)
        {
            if (observedSource != null) observedSource.CollectionChanged -= OnSourceCollectionChanged;
            observedSource = source as INotifyCollectionChanged;
            if (observedSource != null) observedSource.CollectionChanged += OnSourceCollectionChanged;
            Rebuild();
        }

        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            panel.Children.Clear();
            foreach (var item in ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                panel.Children.Add(view);
            }
        }
    }
}
