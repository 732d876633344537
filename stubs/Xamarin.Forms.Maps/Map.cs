// Stand-in for Xamarin.Forms.Maps' Map and Pin: a Map view holding Pins (also made from ItemsSource
// through ItemTemplate/ItemTemplateSelector, each a Pin bound to its item, remade when the source
// changes) and the region it shows (MoveToRegion sets VisibleRegion). The pins are the map's logical
// children; clicks are sent by SendMapClicked and Pin.SendMarkerClick. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Xamarin.Forms.Maps
{
    public enum MapType { Street, Satellite, Hybrid }

    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class MapClickedEventArgs : EventArgs
    {
        public MapClickedEventArgs(Position position) { Position = position; }
        public Position Position { get; }
    }

    public class PinClickedEventArgs : EventArgs
    {
        public bool HideInfoWindow { get; set; }
    }

    public class Pin : Element
    {
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin), null);
        public static readonly BindableProperty AddressProperty = BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin), null);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(PinType), typeof(Pin), PinType.Generic);

        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public string Address { get => (string)GetValue(AddressProperty); set => SetValue(AddressProperty, value); }
        public Position Position { get => (Position)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public PinType Type { get => (PinType)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
        /// <summary>The platform marker's id; nothing sets it here.</summary>
        public object MarkerId { get; set; }

        public event EventHandler<PinClickedEventArgs> MarkerClicked;
        public event EventHandler<PinClickedEventArgs> InfoWindowClicked;

        /// <summary>What tapping the marker does: raises MarkerClicked; returns whether a handler asked to hide the info window.</summary>
        public bool SendMarkerClick()
        {
            var args = new PinClickedEventArgs();
            MarkerClicked?.Invoke(this, args);
            return args.HideInfoWindow;
        }

        /// <summary>What tapping the marker's info window does: raises InfoWindowClicked.</summary>
        public bool SendInfoWindowClick()
        {
            var args = new PinClickedEventArgs();
            InfoWindowClicked?.Invoke(this, args);
            return args.HideInfoWindow;
        }

        public override string ToString() => $"{Label} ({Position})";
    }

    public class Map : View, IEnumerable<Pin>, IElementController
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindableProperty.BindingPropertyChangedDelegate changed = null) =>
            BindableProperty.Create(name, typeof(T), typeof(Map), defaultValue, propertyChanged: changed);

        static void RebuildPins(BindableObject b, object o, object n) => ((Map)b).CreatePinsForItems();

        public static readonly BindableProperty MapTypeProperty = Create(nameof(MapType), MapType.Street);
        public static readonly BindableProperty IsShowingUserProperty = Create(nameof(IsShowingUser), false);
        public static readonly BindableProperty TrafficEnabledProperty = Create(nameof(TrafficEnabled), false);
        public static readonly BindableProperty HasScrollEnabledProperty = Create(nameof(HasScrollEnabled), true);
        public static readonly BindableProperty HasZoomEnabledProperty = Create(nameof(HasZoomEnabled), true);
        public static readonly BindableProperty MoveToLastRegionOnLayoutChangeProperty = Create(nameof(MoveToLastRegionOnLayoutChange), true);
        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), changed: (b, o, n) => ((Map)b).OnItemsSourceChanged(n as IEnumerable));
        public static readonly BindableProperty ItemTemplateProperty = Create<DataTemplate>(nameof(ItemTemplate), changed: RebuildPins);
        public static readonly BindableProperty ItemTemplateSelectorProperty = Create<DataTemplateSelector>(nameof(ItemTemplateSelector), changed: RebuildPins);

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

        public MapType MapType { get => (MapType)GetValue(MapTypeProperty); set => SetValue(MapTypeProperty, value); }
        public bool IsShowingUser { get => (bool)GetValue(IsShowingUserProperty); set => SetValue(IsShowingUserProperty, value); }
        public bool TrafficEnabled { get => (bool)GetValue(TrafficEnabledProperty); set => SetValue(TrafficEnabledProperty, value); }
        public bool HasScrollEnabled { get => (bool)GetValue(HasScrollEnabledProperty); set => SetValue(HasScrollEnabledProperty, value); }
        public bool HasZoomEnabled { get => (bool)GetValue(HasZoomEnabledProperty); set => SetValue(HasZoomEnabledProperty, value); }
        public bool MoveToLastRegionOnLayoutChange { get => (bool)GetValue(MoveToLastRegionOnLayoutChangeProperty); set => SetValue(MoveToLastRegionOnLayoutChangeProperty, value); }
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }

        /// <summary>The pins on the map: those added by code and those made from ItemsSource.</summary>
        public IList<Pin> Pins => pins;

        /// <summary>The region the map shows (set by MoveToRegion); raises PropertyChanged when it changes.</summary>
        public MapSpan VisibleRegion
        {
            get => visibleRegion;
            private set { if (visibleRegion == value) return; OnPropertyChanging(); visibleRegion = value; OnPropertyChanged(); }
        }

        /// <summary>The region last asked for by MoveToRegion.</summary>
        public MapSpan LastMoveToRegion { get; private set; }

        public event EventHandler<MapClickedEventArgs> MapClicked;

        public void MoveToRegion(MapSpan mapSpan)
        {
            LastMoveToRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
            VisibleRegion = mapSpan;
        }

        /// <summary>What tapping the map at a position does: raises MapClicked.</summary>
        public void SendMapClicked(Position position) => MapClicked?.Invoke(this, new MapClickedEventArgs(position));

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
            if (ItemsSource == null || (ItemTemplate == null && ItemTemplateSelector == null)) return;
            foreach (var item in ItemsSource.Cast<object>().ToList())
            {
                var template = ItemTemplateSelector?.SelectTemplate(item, this)
                               ?? (ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate);
                if (!(template?.CreateContent() is Pin pin))
                    throw new InvalidOperationException("The map's ItemTemplate must create a Pin.");
                pin.BindingContext = item;
                itemPins.Add(pin);
                pins.Add(pin);
            }
        }
    }
}
