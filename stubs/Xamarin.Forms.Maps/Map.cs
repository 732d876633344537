// Stand-in for Xamarin.Forms.Maps' Map and Pin: a Map view holding Pins (also made from ItemsSource
// through ItemTemplate, each a Pin bound to its item, remade when the source changes) and the region it
// shows (MoveToRegion sets VisibleRegion). The pins are the map's logical children. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Xamarin.Forms.Maps
{
    public class Pin : Element
    {
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin), null);
        public static readonly BindableProperty AddressProperty = BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin), null);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));

        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public string Address { get => (string)GetValue(AddressProperty); set => SetValue(AddressProperty, value); }
        public Position Position { get => (Position)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }

        public override string ToString() => $"{Label} ({Position})";
    }

    public class Map : View, IEnumerable<Pin>, IElementController
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindableProperty.BindingPropertyChangedDelegate changed = null) =>
            BindableProperty.Create(name, typeof(T), typeof(Map), defaultValue, propertyChanged: changed);

        static void RebuildPins(BindableObject b, object o, object n) => ((Map)b).CreatePinsForItems();

        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), changed: (b, o, n) => ((Map)b).OnItemsSourceChanged(n as IEnumerable));
        public static readonly BindableProperty ItemTemplateProperty = Create<DataTemplate>(nameof(ItemTemplate), changed: RebuildPins);

        readonly ObservableCollection<Pin> pins = new ObservableCollection<Pin>();
        readonly List<Pin> itemPins = new List<Pin>();
        INotifyCollectionChanged observedSource;
        MapSpan visibleRegion;

        public Map()
        {
            pins.CollectionChanged += OnPinsChanged;
            VerticalOptions = HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        public Map(MapSpan region) : this() => MoveToRegion(region);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        /// <summary>The pins on the map: those added by code and those made from ItemsSource.</summary>
        public IList<Pin> Pins => pins;

        /// <summary>The region the map shows (set by MoveToRegion); raises PropertyChanged when it changes.</summary>
        public MapSpan VisibleRegion
        {
            get => visibleRegion;
            private set { if (visibleRegion == value) return; OnPropertyChanging(); visibleRegion = value; OnPropertyChanged(); }
        }

        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
        }

        public IEnumerator<Pin> GetEnumerator() => pins.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        // The pins are the map's logical children, so a walk of the element tree reaches them.
        ReadOnlyCollection<Element> IElementController.LogicalChildren => new ReadOnlyCollection<Element>(LogicalChildren.Concat(pins).ToList());
        void IElementController.SetValueFromRenderer(BindableProperty property, object value) => SetValue(property, value);

        void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (Pin pin in e.OldItems) if (pin.Parent == this && !pins.Contains(pin)) pin.Parent = null;
            if (e.NewItems != null) foreach (Pin pin in e.NewItems) pin.Parent = this;
        }

        void OnItemsSourceChanged(IEnumerable source)
        {
            if (observedSource != null) observedSource.CollectionChanged -= OnSourceCollectionChanged;
            observedSource = source as INotifyCollectionChanged;
            if (observedSource != null) observedSource.CollectionChanged += OnSourceCollectionChanged;
            CreatePinsForItems();
        }

        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => CreatePinsForItems();

        /// <summary>Replaces the pins made from items by one pin per item of ItemsSource.</summary>
        void CreatePinsForItems()
        {
            foreach (var pin in itemPins) pins.Remove(pin);
            itemPins.Clear();
            if (ItemsSource == null || ItemTemplate == null) return;
            foreach (var item in ItemsSource.Cast<object>().ToList())
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                if (!(template?.CreateContent() is Pin pin))
                    throw new InvalidOperationException("The map's ItemTemplate must create a Pin.");
                pin.BindingContext = item;
                itemPins.Add(pin);
                pins.Add(pin);
            }
        }
    }
}
