// Stand-in for the Realm .NET package (Realms namespace): live collections (IRealmCollection and
// AsRealmCollection), usable as a Xamarin.Forms ItemsSource and with LINQ.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace Realms
{
    /// <summary>A read-only list that follows its query: re-evaluated after every committed write.</summary>
    public interface IRealmCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }

    public static class CollectionExtensions
    {
        /// <summary>
        /// Wraps a query built on Realm.All&lt;T&gt;() as a live collection. After each committed write the query
        /// runs again; if the items or their order changed, CollectionChanged (Reset) and PropertyChanged
        /// ("Count", "Item[]") are raised, on the SynchronizationContext the collection was made on if any.
        /// </summary>
        public static IRealmCollection<T> AsRealmCollection<T>(this IQueryable<T> query)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            var realm = Realm.FromQuery(query) ?? throw new ArgumentException("The query was not built on Realm.All<T>().", nameof(query));
            var collection = new RealmCollection<T>(query);
            realm.Store.Register(collection);
            return collection;
        }
    }

    internal sealed class RealmCollection<T> : IRealmCollection<T>, IList, ILiveCollection
    {
        private readonly IQueryable<T> query;
        private readonly SynchronizationContext context;
        private T[] items;

        internal RealmCollection(IQueryable<T> query)
        {
            this.query = query;
            context = SynchronizationContext.Current;
            items = query.ToArray();
        }

        // A collection someone listens to stays alive, as Realm keeps the notification token of a
        // subscribed collection: its listeners hear every change until they unsubscribe.
        private static readonly HashSet<object> listened = new HashSet<object>();
        private NotifyCollectionChangedEventHandler collectionChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { lock (listened) { collectionChanged += value; listened.Add(this); } }
            remove { lock (listened) { collectionChanged -= value; if (collectionChanged == null) listened.Remove(this); } }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count => items.Length;

        public T this[int index] => items[index];

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        public SynchronizationContext Context => context;

        public bool Advance()
        {
            var fresh = query.ToArray();
            var old = items;
            if (fresh.Length == old.Length && !fresh.Where((item, i) => !ReferenceEquals(item, old[i])).Any()) return false;
            items = fresh;
            return true;
        }

        public void Notify()
        {
            collectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }

        // Non-generic IList, read-only, for list views that index and search (IndexOf).
        object IList.this[int index] { get => items[index]; set => throw ReadOnly(); }
        bool IList.IsReadOnly => true;
        bool IList.IsFixedSize => true;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        bool IList.Contains(object value) => ((IList)this).IndexOf(value) >= 0;
        int IList.IndexOf(object value) => value is T item ? Array.IndexOf(items, item) : -1;
        void ICollection.CopyTo(Array array, int index) => items.CopyTo(array, index);
        int IList.Add(object value) => throw ReadOnly();
        void IList.Clear() => throw ReadOnly();
        void IList.Insert(int index, object value) => throw ReadOnly();
        void IList.Remove(object value) => throw ReadOnly();
        void IList.RemoveAt(int index) => throw ReadOnly();

        private static NotSupportedException ReadOnly() => new NotSupportedException("Realm collections are read-only.");
    }
}
