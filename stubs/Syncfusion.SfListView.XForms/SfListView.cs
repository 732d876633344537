// Stand-in for Syncfusion SfListView (Syncfusion.SfListView.XForms): a ContentView whose content is a
// StackLayout of ListViewItem rows, built in order from HeaderTemplate, the items of ItemsSource as
// arranged by DataSource (a group header row before each group), and FooterTemplate. A tap on an item
// row (its TapGestureRecognizer) updates the selection and runs TapCommand, unless the row's ViewCell is
// disabled; no drawing, no animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Syncfusion.DataSource;
using Xamarin.Forms;
using DataSourceType = Syncfusion.DataSource.DataSource;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Single, SingleDeselect, Multiple }
    public enum AutoFitMode { None, Height, DynamicHeight }
    public enum ItemType { Record, GroupHeader, Header, Footer, LoadMore }

    public class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; set; }
        public ItemType ItemType { get; set; } = ItemType.Record;
        public Point Position { get; set; }
    }

    /// <summary>
    /// One row of an SfListView: its header, a group header (ItemData is the GroupResult, also its
    /// BindingContext), an item (ItemData is the item, also its BindingContext) or its footer. Item rows
    /// carry a TapGestureRecognizer that does what a touch does; group headers carry one that expands or
    /// collapses the group when AllowGroupExpandCollapse is on. Header and footer inherit the list's
    /// BindingContext.
    /// </summary>
    public class ListViewItem : ContentView
    {
        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(ListViewItem), false);

        internal ListViewItem(ItemType type, object data) { ItemType = type; ItemData = data; }

        public ItemType ItemType { get; }
        public object ItemData { get; }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); internal set => SetValue(IsSelectedProperty, value); }

        internal void OnTap(Action action)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => action();
            GestureRecognizers.Add(tap);
        }
    }

    public class SfListView : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindingMode mode = BindingMode.OneWay,
                                          BindableProperty.BindingPropertyChangedDelegate changed = null) =>
            BindableProperty.Create(name, typeof(T), typeof(SfListView), defaultValue, mode, propertyChanged: changed);

        static void Rebuild(BindableObject b, object o, object n) => ((SfListView)b).RefreshView();

        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), changed: (b, o, n) => ((SfListView)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));
        public static readonly BindableProperty ItemTemplateProperty = Create<DataTemplate>(nameof(ItemTemplate), changed: Rebuild);
        public static readonly BindableProperty SelectedItemTemplateProperty = Create<DataTemplate>(nameof(SelectedItemTemplate), changed: Rebuild);
        public static readonly BindableProperty HeaderTemplateProperty = Create<DataTemplate>(nameof(HeaderTemplate), changed: Rebuild);
        public static readonly BindableProperty FooterTemplateProperty = Create<DataTemplate>(nameof(FooterTemplate), changed: Rebuild);
        public static readonly BindableProperty GroupHeaderTemplateProperty = Create<DataTemplate>(nameof(GroupHeaderTemplate), changed: Rebuild);
        public static readonly BindableProperty AllowGroupExpandCollapseProperty = Create<bool>(nameof(AllowGroupExpandCollapse), changed: Rebuild);
        public static readonly BindableProperty SelectionModeProperty = Create(nameof(SelectionMode), SelectionMode.Single, changed: (b, o, n) => ((SfListView)b).OnSelectionModeChanged());
        public static readonly BindableProperty SelectedItemProperty = Create<object>(nameof(SelectedItem), null, BindingMode.TwoWay, (b, o, n) => ((SfListView)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(ObservableCollection<object>), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).OnSelectedItemsReplaced((ObservableCollection<object>)o, (ObservableCollection<object>)n),
            defaultValueCreator: b => new ObservableCollection<object>());
        public static readonly BindableProperty TapCommandProperty = Create<ICommand>(nameof(TapCommand));
        /// <summary>
        /// Stored only, so nothing is drawn while busy. The Syncfusion control shows a busy
        /// indicator over the list while IsBusy is true.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = Create<bool>(nameof(IsBusy));
        /// <summary>
        /// Pulling the list down starts nothing here, so PullToRefreshCommand never runs and
        /// IsPullToRefreshing changes only when code sets it. In the Syncfusion control, with
        /// pull-to-refresh allowed, a pull sets IsPullToRefreshing and runs the command.
        /// </summary>
        public static readonly BindableProperty IsPullToRefreshingProperty = Create<bool>(nameof(IsPullToRefreshing), false, BindingMode.TwoWay);
        public static readonly BindableProperty PullToRefreshCommandProperty = Create<ICommand>(nameof(PullToRefreshCommand));
        /// <summary>
        /// Stored only: every row here takes its content's height. The Syncfusion control gives
        /// every row the same ItemSize unless AutoFitMode sizes rows to their content.
        /// </summary>
        public static readonly BindableProperty AutoFitModeProperty = Create(nameof(AutoFitMode), AutoFitMode.None);
        public static readonly BindableProperty SelectionBackgroundColorProperty = Create(nameof(SelectionBackgroundColor), Color.Default, changed: (b, o, n) => ((SfListView)b).UpdateRows(false));
        /// <summary>
        /// Stored only: the footer here is always the last row of the panel. The Syncfusion control
        /// keeps a sticky footer fixed at the bottom of the visible list.
        /// </summary>
        public static readonly BindableProperty IsStickyFooterProperty = Create<bool>(nameof(IsStickyFooter));

        /// <summary>
        /// A plain StackLayout with no ScrollView, so every row is built at once and a long list
        /// does not scroll by itself. The Syncfusion control scrolls its items and reuses rows for
        /// the visible ones.
        /// </summary>
        readonly StackLayout panel = new StackLayout { Spacing = 0 };
        readonly List<ListViewItem> rows = new List<ListViewItem>();
        readonly HashSet<object> collapsedKeys = new HashSet<object>();
        static readonly object NullKey = new object();
        INotifyCollectionChanged observedSource;
        DataSourceType dataSource;
        bool updatingSelection;

        public SfListView()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            Content = panel;
            DataSource = new DataSourceType();
            OnSelectedItemsReplaced(null, SelectedItems);
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public bool AllowGroupExpandCollapse { get => (bool)GetValue(AllowGroupExpandCollapseProperty); set => SetValue(AllowGroupExpandCollapseProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        /// <summary>The selected items, in the order they were selected (one at most unless SelectionMode is Multiple).</summary>
        public ObservableCollection<object> SelectedItems { get => (ObservableCollection<object>)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public ICommand TapCommand { get => (ICommand)GetValue(TapCommandProperty); set => SetValue(TapCommandProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public bool IsPullToRefreshing { get => (bool)GetValue(IsPullToRefreshingProperty); set => SetValue(IsPullToRefreshingProperty, value); }
        public ICommand PullToRefreshCommand { get => (ICommand)GetValue(PullToRefreshCommandProperty); set => SetValue(PullToRefreshCommandProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public bool IsStickyFooter { get => (bool)GetValue(IsStickyFooterProperty); set => SetValue(IsStickyFooterProperty, value); }

        /// <summary>Sorting, grouping and filtering of the items; a change of its descriptors, or RefreshFilter(), lays the list out again.</summary>
        public DataSourceType DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource != null)
                {
                    dataSource.SortDescriptors.CollectionChanged -= OnLayoutInputChanged;
                    dataSource.GroupDescriptors.CollectionChanged -= OnLayoutInputChanged;
                    dataSource.Refreshed -= OnLayoutInputChanged;
                }
                dataSource = value ?? new DataSourceType();
                dataSource.SortDescriptors.CollectionChanged += OnLayoutInputChanged;
                dataSource.GroupDescriptors.CollectionChanged += OnLayoutInputChanged;
                dataSource.Refreshed += OnLayoutInputChanged;
                RefreshView();
            }
        }

        /// <summary>Lays the list out again from its source, templates and DataSource.</summary>
        public void RefreshView()
        {
            if (dataSource == null) return;
            panel.Children.Clear();
            rows.Clear();
            if (HeaderTemplate != null) AddRow(new ListViewItem(ItemType.Header, null), HeaderTemplate, null);
            if (dataSource.GroupDescriptors.Count > 0)
            {
                foreach (var group in dataSource.Group(ItemsSource))
                {
                    group.IsExpand = !collapsedKeys.Contains(group.Key ?? NullKey);
                    var header = new ListViewItem(ItemType.GroupHeader, group) { BindingContext = group };
                    if (AllowGroupExpandCollapse) header.OnTap(() => SetExpanded(group, !group.IsExpand));
                    AddRow(header, GroupHeaderTemplate, group);
                    if (group.IsExpand) foreach (var item in group.Items) AddItemRow(item);
                }
            }
            else
            {
                foreach (var item in dataSource.Arrange(ItemsSource)) AddItemRow(item);
            }
            if (FooterTemplate != null) AddRow(new ListViewItem(ItemType.Footer, null), FooterTemplate, null);
        }

        void SetExpanded(GroupResult group, bool expand)
        {
            group.IsExpand = expand;
            if (expand) collapsedKeys.Remove(group.Key ?? NullKey); else collapsedKeys.Add(group.Key ?? NullKey);
            RefreshView();
        }

        void AddItemRow(object item)
        {
            var row = new ListViewItem(ItemType.Record, item) { BindingContext = item };
            row.OnTap(() => OnItemRowTapped(row));
            rows.Add(row);
            panel.Children.Add(row);
            UpdateRow(row, true);
        }

        void AddRow(ListViewItem row, DataTemplate template, object context)
        {
            row.Content = CreateView(template, context, row);
            rows.Add(row);
            panel.Children.Add(row);
        }

        /// <summary>The template's view for the item (a DataTemplateSelector picks per item; a ViewCell gives its View, and its IsEnabled to the row).</summary>
        View CreateView(DataTemplate template, object context, ListViewItem row)
        {
            var type = row.ItemType;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(context, this);
            if (template == null)
                return type == ItemType.Header || type == ItemType.Footer ? null
                     : new Label { Text = (context is GroupResult g ? g.Key : context)?.ToString() };
            switch (template.CreateContent())
            {
                case View view: return view;
                case ViewCell cell:
                    if (context != null) cell.BindingContext = context;
                    row.IsEnabled = cell.IsEnabled;
                    return cell.View;
                case var other:
                    throw new InvalidOperationException($"SfListView templates must create a View or a ViewCell, not {other?.GetType().Name ?? "null"}.");
            }
        }

        /// <summary>
        /// A tap reaches callers only through TapCommand here, with no ItemTapped event. The
        /// Syncfusion control also raises ItemTapped on each tap.
        /// </summary>
        void OnItemRowTapped(ListViewItem row)
        {
            if (!row.IsEnabled) return;
            var item = row.ItemData;
            SelectByTap(item);
            // Position is always zero here, while the Syncfusion control reports where the touch
            // fell within the row.
            var args = new ItemTappedEventArgs { ItemData = item, ItemType = ItemType.Record, Position = Point.Zero };
            var command = TapCommand;
            if (command?.CanExecute(args) == true) command.Execute(args);
        }

        void SelectByTap(object item)
        {
            var selected = SelectedItems;
            bool isSelected = selected.Contains(item);
            switch (SelectionMode)
            {
                case SelectionMode.Single:
                    if (!isSelected || selected.Count > 1) ChangeSelection(new[] { item }, selected.Where(i => !Equals(i, item)).ToList());
                    break;
                case SelectionMode.SingleDeselect:
                    if (isSelected) ChangeSelection(new object[0], selected.ToList());
                    else ChangeSelection(new[] { item }, selected.ToList());
                    break;
                case SelectionMode.Multiple:
                    if (isSelected) ChangeSelection(new object[0], new[] { item });
                    else ChangeSelection(new[] { item }, new object[0]);
                    break;
            }
        }

        void ChangeSelection(IList<object> added, IList<object> removed)
        {
            updatingSelection = true;
            try
            {
                foreach (var item in removed) SelectedItems.Remove(item);
                foreach (var item in added) if (!SelectedItems.Contains(item)) SelectedItems.Add(item);
                SelectedItem = added.Count > 0 ? added[added.Count - 1]
                             : SelectedItems.Contains(SelectedItem) ? SelectedItem : SelectedItems.LastOrDefault();
            }
            finally { updatingSelection = false; }
            UpdateRows(false);
        }

        void OnSelectedItemChanged(object value)
        {
            if (updatingSelection) return;
            updatingSelection = true;
            try
            {
                if (value == null) SelectedItems.Clear();
                else if (SelectionMode == SelectionMode.Multiple) { if (!SelectedItems.Contains(value)) SelectedItems.Add(value); }
                else if (SelectionMode != SelectionMode.None && !(SelectedItems.Count == 1 && Equals(SelectedItems[0], value)))
                {
                    SelectedItems.Clear();
                    SelectedItems.Add(value);
                }
            }
            finally { updatingSelection = false; }
            UpdateRows(false);
        }

        void OnSelectionModeChanged()
        {
            if (SelectionMode == SelectionMode.None) { SelectedItems.Clear(); }
            else if (SelectionMode != SelectionMode.Multiple && SelectedItems.Count > 1)
            {
                var keep = SelectedItems.Contains(SelectedItem) ? SelectedItem : SelectedItems.Last();
                foreach (var item in SelectedItems.Where(i => !Equals(i, keep)).ToList()) SelectedItems.Remove(item);
            }
        }

        void OnSelectedItemsReplaced(ObservableCollection<object> oldItems, ObservableCollection<object> newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnSelectedItemsChanged;
            if (newItems != null) newItems.CollectionChanged += OnSelectedItemsChanged;
            OnSelectedItemsChanged(newItems, null);
        }

        void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (updatingSelection) return;
            updatingSelection = true;
            try
            {
                var selected = SelectedItems ?? new ObservableCollection<object>();
                if (!selected.Contains(SelectedItem)) SelectedItem = selected.LastOrDefault();
            }
            finally { updatingSelection = false; }
            UpdateRows(false);
        }

        void UpdateRows(bool force)
        {
            foreach (var row in rows) if (row.ItemType == ItemType.Record) UpdateRow(row, force);
        }

        /// <summary>Marks an item row selected or not, and gives it SelectedItemTemplate's view while selected.</summary>
        void UpdateRow(ListViewItem row, bool force)
        {
            bool selected = SelectedItems?.Contains(row.ItemData) == true;
            if (!force && row.IsSelected == selected) { row.BackgroundColor = selected ? SelectionBackgroundColor : Color.Default; return; }
            bool templateChanges = SelectedItemTemplate != null && row.IsSelected != selected;
            row.IsSelected = selected;
            row.BackgroundColor = selected ? SelectionBackgroundColor : Color.Default;
            if (force || templateChanges)
                row.Content = CreateView(selected && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate, row.ItemData, row);
        }

        void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (observedSource != null) observedSource.CollectionChanged -= OnLayoutInputChanged;
            observedSource = newSource as INotifyCollectionChanged;
            if (observedSource != null) observedSource.CollectionChanged += OnLayoutInputChanged;
            RefreshView();
        }

        void OnLayoutInputChanged(object sender, EventArgs e) => RefreshView();
    }
}
