// Stand-in for Syncfusion.DataSource.Portable: a list's items as sorted, grouped and filtered by its
// descriptors (SfListView's DataSource).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Linq;
using System.Reflection;
using Syncfusion.Data;

namespace Syncfusion.Data
{
    public enum ListSortDirection { Ascending, Descending }
}

namespace Syncfusion.DataSource
{
    public class SortDescriptor
    {
        public string PropertyName { get; set; }
        public ListSortDirection Direction { get; set; }
    }

    public class GroupDescriptor
    {
        public string PropertyName { get; set; }
    }

    /// <summary>One group of a grouped list: the binding context of its group header.</summary>
    public class GroupResult : INotifyPropertyChanged
    {
        bool isExpand = true;
        public object Key { get; set; }
        public IList<object> Items { get; set; }
        /// <summary>How many items the group holds.</summary>
        public int Count => Items?.Count ?? 0;
        /// <summary>Whether the group's items are shown (SfListView collapses a group when this is false).</summary>
        public bool IsExpand
        {
            get => isExpand;
            set { if (isExpand == value) return; isExpand = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpand))); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public override string ToString() => Key?.ToString() ?? string.Empty;
    }

    public class DataSource
    {
        public ObservableCollection<SortDescriptor> SortDescriptors { get; } = new ObservableCollection<SortDescriptor>();
        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<GroupDescriptor>();
        public Predicate<object> Filter { get; set; }

        /// <summary>Raised when the items should be laid out again (RefreshFilter).</summary>
        public event EventHandler Refreshed;

        public void RefreshFilter() => Refreshed?.Invoke(this, EventArgs.Empty);

        /// <summary>The source's items filtered and sorted by the descriptors (a group's key first).</summary>
        public IList<object> Arrange(IEnumerable source)
        {
            var items = (source ?? new object[0]).Cast<object>().Where(i => Filter == null || Filter(i)).ToList();
            IOrderedEnumerable<object> ordered = null;
            foreach (var (name, descending) in GroupDescriptors.Select(g => (g.PropertyName, false))
                         .Concat(SortDescriptors.Select(s => (s.PropertyName, s.Direction == ListSortDirection.Descending))))
            {
                Func<object, object> key = item => Value(item, name);
                ordered = ordered == null
                    ? (descending ? items.OrderByDescending(key, Comparer<object>.Default) : items.OrderBy(key, Comparer<object>.Default))
                    : (descending ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
            }
            return ordered?.ToList() ?? items;
        }

        /// <summary>The arranged items grouped by the first group descriptor, in order of appearance.</summary>
        public IList<GroupResult> Group(IEnumerable source)
        {
            var items = Arrange(source);
            var descriptor = GroupDescriptors.FirstOrDefault();
            if (descriptor == null) return new List<GroupResult>();
            return items.GroupBy(i => Value(i, descriptor.PropertyName))
                        .Select(g => new GroupResult { Key = g.Key, Items = g.ToList() })
                        .ToList();
        }

        static object Value(object item, string propertyName) =>
            item?.GetType().GetRuntimeProperty(propertyName)?.GetValue(item);
    }
}
