// Stand-in for the Realm .NET package (Realms namespace): Realm, the handle the app opens on a store, and the
// row and table records the store (RealmStore.cs) keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Realms.Schema;

namespace Realms
{
    /// <summary>
    /// A handle on the store of one configuration. Every GetInstance for the same file path in a process
    /// shares one in-memory store, so handles see each other's writes at once.
    /// </summary>
    public class Realm : IDisposable
    {
        private static readonly ConditionalWeakTable<object, Realm> QueryRoots = new ConditionalWeakTable<object, Realm>();
        private static readonly MethodInfo BacklinkMethod = typeof(Realm).GetMethod(nameof(Backlink), BindingFlags.NonPublic | BindingFlags.Static);

        internal readonly RealmStore Store;

        private Realm(RealmConfiguration config, RealmStore store)
        {
            Config = config;
            Store = store;
        }

        public RealmConfiguration Config { get; }

        public bool IsClosed { get; private set; }

        /// <summary>True while a Write runs on this thread.</summary>
        public bool IsInTransaction => Store.InWriteOnThisThread;

        /// <summary>
        /// Opens the store of the configuration (default: default.realm in InteropConfig.DefaultStorageFolder),
        /// reading its file if there is one. A file written with a higher SchemaVersion throws RealmException,
        /// as does a file that cannot be read; a lower one loads (unknown properties are dropped, missing ones
        /// take their defaults).
        /// </summary>
        public static Realm GetInstance(RealmConfiguration config = null)
        {
            config = config ?? new RealmConfiguration();
            return new Realm(config, RealmStore.Open(config));
        }

        /// <summary>Deletes the file and drops the shared store (handles still open on it can no longer write).</summary>
        public static bool DeleteRealm(RealmConfiguration config) => RealmStore.Delete(config ?? new RealmConfiguration());

        /// <summary>A LINQ-to-objects query over the current rows, evaluated each time it is enumerated.</summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            CheckOpen();
            var query = new EnumerableQuery<T>(new LiveRows<T>(this));
            QueryRoots.Add(query, this);
            return query;
        }

        /// <summary>
        /// Runs action as a write transaction. Writes may nest; the outermost one commits: it saves the file,
        /// raises PropertyChanged on managed objects whose stored values changed, then refreshes live
        /// collections. If the outermost action throws, every change it made is rolled back.
        /// </summary>
        public void Write(Action action)
        {
            CheckOpen();
            Store.Write(action ?? throw new ArgumentNullException(nameof(action)));
        }

        /// <summary>
        /// Adds obj (inside a write) and returns it, managed. With a primary key already used: update false
        /// throws RealmDuplicatePrimaryKeyValueException; update true updates that row. Woven objects then
        /// share the existing row's values (the old managed instance reads the same values); a plain object
        /// becomes the stored row itself and the old instance turns invalid. Linked objects are added too.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            CheckOpen();
            return (T)Store.Add(obj ?? throw new ArgumentNullException(nameof(obj)), update, this);
        }

        public void Remove(RealmObject obj)
        {
            CheckOpen();
            Store.Remove(new[] { obj ?? throw new ArgumentNullException(nameof(obj)) });
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            CheckOpen();
            Store.Remove(range.ToList());
        }

        public void RemoveAll<T>() where T : RealmObject => RemoveRange(All<T>());

        public void Dispose() => IsClosed = true;

        private void CheckOpen()
        {
            if (IsClosed) throw new ObjectDisposedException(nameof(Realm));
        }

        /// <summary>The realm a query was built from, by looking for the root that All created.</summary>
        internal static Realm FromQuery(IQueryable query)
        {
            var finder = new RootFinder();
            finder.Visit(query.Expression);
            return finder.Found;
        }

        internal void SetBacklinks(RealmObject obj, ObjectSchema schema)
        {
            foreach (var (field, source, prop) in schema.Backlinks)
                field.SetValue(obj, BacklinkMethod.MakeGenericMethod(source).Invoke(null, new object[] { this, prop, obj }));
        }

        private static IQueryable<TSource> Backlink<TSource>(Realm realm, PropertyInfo prop, RealmObject target) where TSource : RealmObject =>
            realm.All<TSource>().Where(x => RealmStore.SameObject(prop.GetValue(x) as RealmObject, target));

        private sealed class RootFinder : ExpressionVisitor
        {
            public Realm Found;

            protected override Expression VisitConstant(ConstantExpression node)
            {
                if (node.Value != null && QueryRoots.TryGetValue(node.Value, out var realm)) Found = realm;
                return node;
            }
        }

        private sealed class LiveRows<T> : IEnumerable<T> where T : RealmObject
        {
            private readonly Realm realm;

            public LiveRows(Realm realm) { this.realm = realm; }

            public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)realm.Store.Snapshot<T>(realm)).GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }

    /// <summary>
    /// One stored object. Row identity differs by kind of class:
    /// woven classes keep the managed values in Values, shared by every managed instance of the row (Views), so
    /// after Add(newObj, update: true) the old managed instance and newObj read and write the same values;
    /// plain classes cannot be intercepted, so the instance Obj itself is the row: Add(obj, update: true) on
    /// an existing key makes obj the stored row, and the old instance stays managed but becomes invalid
    /// (links to it are re-pointed to obj at the next commit; backlinks compare primary keys, so they still work).
    /// </summary>
    internal sealed class Row
    {
        internal Table Table;
        internal object Key;                        // normalized primary key, null when the class has none
        internal RealmObject Obj;                   // the instance queries return
        internal Dictionary<string, object> Values; // woven classes only
        internal List<WeakReference<RealmObject>> Views; // woven: every managed instance sharing this row
        internal Dictionary<string, object> Committed;   // values at the last commit; null if added in the open write
        internal bool Removed;

        internal bool IsCurrent(RealmObject o) => !Removed && !Table.Store.Deleted && (Values != null || ReferenceEquals(Obj, o));
    }

    internal sealed class Table
    {
        internal Table(RealmStore store, ObjectSchema schema) { Store = store; Schema = schema; }

        internal readonly RealmStore Store;
        internal readonly ObjectSchema Schema;
        internal List<Row> Rows = new List<Row>();
        internal Dictionary<object, Row> ByKey = new Dictionary<object, Row>();
        internal List<(Row Row, RealmObject Obj)> Backup; // the rows as the open write found them, for rollback
    }

    internal interface ILiveCollection
    {
        /// <summary>Where its notifications are raised, or null for the committing thread.</summary>
        System.Threading.SynchronizationContext Context { get; }

        /// <summary>Runs the query again; returns whether its items changed.</summary>
        bool Advance();

        /// <summary>Raises its change notifications.</summary>
        void Notify();
    }
}
