// Stand-in for the Realm .NET package (Realms namespace): the shared in-memory store of one file behind every
// Realm handle on it (tables of rows, write transactions with rollback, change notifications, JSON file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Realms.Schema;

namespace Realms
{
    /// <summary>
    /// The in-memory store of one file. WriteLock is held for a whole write transaction (serializing writers);
    /// DataLock briefly guards the tables. Classes are read from the file lazily, when first used.
    /// </summary>
    internal sealed class RealmStore
    {
        /// <summary>
        /// Stores are kept per process, keyed by full path. A second process that opens the same
        /// file loads its own copy, and each of its saves rewrites the whole file. Realm, by
        /// contrast, lets several processes share one file and see each other's commits.
        /// </summary>
        private static readonly Dictionary<string, RealmStore> Stores = new Dictionary<string, RealmStore>();
        private static readonly object NullKey = new object();

        internal readonly object WriteLock = new object();
        internal readonly object DataLock = new object();
        internal volatile bool Deleted;
        private readonly string path;
        private ulong schemaVersion;
        private readonly Dictionary<Type, Table> tables = new Dictionary<Type, Table>();
        private readonly Dictionary<string, JArray> unread = new Dictionary<string, JArray>(); // file rows of classes not used yet
        private readonly List<WeakReference<ILiveCollection>> collections = new List<WeakReference<ILiveCollection>>();
        private int depth, owner;

        private RealmStore(string path) { this.path = path; }

        internal bool InWriteOnThisThread => depth > 0 && owner == Environment.CurrentManagedThreadId;

        internal static RealmStore Open(RealmConfiguration config)
        {
            var full = Path.GetFullPath(config.DatabasePath);
            RealmStore store;
            lock (Stores)
            {
                if (!Stores.TryGetValue(full, out store))
                {
                    store = new RealmStore(full);
                    store.Load(config.SchemaVersion);
                    Stores[full] = store;
                    return store;
                }
            }
            lock (store.WriteLock)
            lock (store.DataLock)
            {
                CheckVersion(config.SchemaVersion, store.schemaVersion, full);
                if (config.SchemaVersion > store.schemaVersion)
                {
                    store.schemaVersion = config.SchemaVersion;
                    store.Save(Read);
                }
            }
            return store;
        }

        internal static bool Delete(RealmConfiguration config)
        {
            var full = Path.GetFullPath(config.DatabasePath);
            lock (Stores)
            {
                if (Stores.TryGetValue(full, out var store))
                {
                    store.Deleted = true;
                    Stores.Remove(full);
                }
                var existed = File.Exists(full);
                if (existed) File.Delete(full);
                if (File.Exists(full + ".tmp")) File.Delete(full + ".tmp");
                return existed;
            }
        }

        private static void CheckVersion(ulong wanted, ulong stored, string file)
        {
            if (wanted < stored)
                throw new RealmException($"Provided schema version {wanted} is less than last set version {stored} of '{file}'.");
        }

        private void Load(ulong wanted)
        {
            if (File.Exists(path))
            {
                JObject root;
                try
                {
                    using (var reader = new JsonTextReader(new StreamReader(path)) { DateParseHandling = DateParseHandling.None })
                        root = JObject.Load(reader);
                }
                catch (Exception ex)
                {
                    throw new RealmException($"The realm file '{path}' could not be read.", ex);
                }
                schemaVersion = root.Value<ulong?>("SchemaVersion") ?? 0;
                CheckVersion(wanted, schemaVersion, path);
                if (root["Tables"] is JObject stored)
                    foreach (var kv in stored)
                        if (kv.Value is JArray rows) unread[kv.Key] = rows;
                if (schemaVersion == wanted) return;
            }
            schemaVersion = wanted;
            Save(Read);
        }

        // ---- reading ----------------------------------------------------------------------------------

        internal T[] Snapshot<T>(Realm realm) where T : RealmObject
        {
            lock (DataLock)
            {
                var rows = GetTable(typeof(T), realm).Rows;
                var result = new T[rows.Count];
                for (var i = 0; i < result.Length; i++) result[i] = (T)rows[i].Obj;
                return result;
            }
        }

        private Table GetTable(Type type, Realm realm)
        {
            lock (DataLock)
            {
                if (tables.TryGetValue(type, out var table)) return table;
                table = new Table(this, ObjectSchema.FromType(type));
                tables[type] = table;
                if (unread.TryGetValue(table.Schema.Name, out var rows))
                {
                    unread.Remove(table.Schema.Name);
                    Materialize(table, rows, realm);
                }
                return table;
            }
        }

        // Builds the objects of one class from the file; links are resolved in a second pass, since their
        // target class may need reading first (and may link back here).
        private void Materialize(Table table, JArray rows, Realm realm)
        {
            var schema = table.Schema;
            var links = new List<(RealmObject Obj, Property Prop, JToken Token)>();
            foreach (var item in rows.OfType<JObject>())
            {
                var obj = schema.CreateInstance();
                var row = new Row { Table = table, Obj = obj };
                if (schema.IsWoven)
                {
                    row.Values = new Dictionary<string, object>();
                    row.Views = new List<WeakReference<RealmObject>> { new WeakReference<RealmObject>(obj) };
                }
                foreach (var p in schema.Properties)
                {
                    var token = item[p.Name];
                    if (token == null) continue;
                    if (p.IsLink) links.Add((obj, p, token));
                    else if (row.Values != null) row.Values[p.Name] = FromToken(token, p);
                    else p.Info.SetValue(obj, FromToken(token, p));
                }
                row.Key = schema.PrimaryKey == null ? null
                    : Normalize(row.Values != null ? (row.Values.TryGetValue(schema.PrimaryKey.Name, out var k) ? k : null) : schema.PrimaryKey.Info.GetValue(obj));
                if (row.Key != null && table.ByKey.ContainsKey(row.Key)) continue;
                obj._row = row;
                obj._realm = realm;
                table.Rows.Add(row);
                if (row.Key != null) table.ByKey[row.Key] = row;
            }
            foreach (var (obj, prop, token) in links)
            {
                var target = ResolveStored(token, prop.Type, realm);
                if (obj._row.Values != null) obj._row.Values[prop.Name] = target;
                else prop.Info.SetValue(obj, target);
            }
            foreach (var row in table.Rows)
            {
                realm.SetBacklinks(row.Obj, schema);
                row.Committed = Read(row);
            }
        }

        private RealmObject ResolveStored(JToken token, Type declared, Realm realm)
        {
            if (!(token is JObject link)) return null;
            var name = link.Value<string>("type");
            var type = name == null || name == declared.Name ? declared
                : declared.Assembly.GetTypes().FirstOrDefault(t => t.Name == name && declared.IsAssignableFrom(t)) ?? declared;
            var target = GetTable(type, realm);
            var pk = target.Schema.PrimaryKey;
            if (pk == null || link["key"] == null) return null;
            return target.ByKey.TryGetValue(Normalize(FromToken(link["key"], pk)), out var row) ? row.Obj : null;
        }

        private static Dictionary<string, object> Read(Row row)
        {
            var values = new Dictionary<string, object>();
            if (row.Values != null)
                lock (row)
                    foreach (var p in row.Table.Schema.Properties)
                        values[p.Name] = row.Values.TryGetValue(p.Name, out var v) ? v : p.DefaultValue;
            else
                foreach (var p in row.Table.Schema.Properties)
                    values[p.Name] = p.Info.GetValue(row.Obj);
            return values;
        }

        internal static bool SameObject(RealmObject a, RealmObject b)
        {
            if (a == null || b == null) return ReferenceEquals(a, b);
            if (ReferenceEquals(a, b)) return true;
            if (a.GetType() != b.GetType()) return false;
            var schema = ObjectSchema.FromType(a.GetType());
            if (schema.PrimaryKey == null) return a._row != null && a._row == b._row;
            return Equals(Normalize(schema.GetPrimaryKey(a)), Normalize(schema.GetPrimaryKey(b)));
        }

        private static object Normalize(object key) => key ?? NullKey;

        // ---- writing ----------------------------------------------------------------------------------

        internal void CheckWritable(Row row = null)
        {
            if (Deleted) throw new InvalidOperationException("This realm was deleted with Realm.DeleteRealm.");
            if (!InWriteOnThisThread) throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
            if (row != null && row.Removed) throw new InvalidOperationException("This object was removed from the realm.");
        }

        internal void Write(Action action)
        {
            List<Action> notifications = null;
            Monitor.Enter(WriteLock);
            try
            {
                if (Deleted) throw new InvalidOperationException("This realm was deleted with Realm.DeleteRealm.");
                if (depth++ == 0) owner = Environment.CurrentManagedThreadId;
                var done = false;
                try
                {
                    action();
                    done = true;
                }
                finally
                {
                    if (--depth == 0)
                    {
                        if (done) notifications = Commit();
                        else Rollback();
                    }
                }
            }
            finally
            {
                Monitor.Exit(WriteLock);
            }
            if (notifications == null) return;
            Exception first = null;
            foreach (var notify in notifications)
            {
                try { notify(); }
                catch (Exception ex) { first = first ?? ex; }
            }
            if (first != null) throw first;
        }

        internal RealmObject Add(RealmObject obj, bool update, Realm realm)
        {
            CheckWritable();
            lock (DataLock) return AddCore(obj, update, realm);
        }

        private RealmObject AddCore(RealmObject obj, bool update, Realm realm)
        {
            if (obj._row != null)
            {
                if (obj._row.Table.Store != this) throw new RealmException("This object is managed by another realm.");
                if (obj.IsValid) return obj;
                throw new InvalidOperationException("This object was removed from the realm, or replaced, and cannot be added again.");
            }
            var table = GetTable(obj.GetType(), realm);
            var schema = table.Schema;
            var keyValue = schema.GetPrimaryKey(obj);
            var key = schema.PrimaryKey == null ? null : Normalize(keyValue);
            Row row = null;
            if (key != null && table.ByKey.TryGetValue(key, out row) && !update)
                throw new RealmDuplicatePrimaryKeyValueException($"A {schema.Name} with primary key '{keyValue}' already exists.");
            if (row == null || !schema.IsWoven) Backup(table);
            if (row == null)
            {
                row = new Row { Table = table, Key = key, Obj = obj };
                table.Rows.Add(row);
                if (key != null) table.ByKey[key] = row;
                if (schema.IsWoven)
                {
                    row.Values = new Dictionary<string, object>();
                    row.Views = new List<WeakReference<RealmObject>>();
                    if (schema.PrimaryKey != null) row.Values[schema.PrimaryKey.Name] = keyValue;
                }
            }
            obj._row = row;
            obj._realm = realm;
            if (schema.IsWoven)
            {
                row.Views.RemoveAll(w => !w.TryGetTarget(out _));
                row.Views.Add(new WeakReference<RealmObject>(obj));
                schema.Helper.CopyToRealm(obj, update, update);
            }
            else
            {
                row.Obj = obj; // on update the previous instance stays managed but becomes invalid
                foreach (var p in schema.Properties)
                    if (p.IsLink && p.Info.GetValue(obj) is RealmObject target)
                    {
                        var resolved = ResolveLink(target, update, realm);
                        if (!ReferenceEquals(resolved, target)) p.Info.SetValue(obj, resolved);
                    }
            }
            realm.SetBacklinks(obj, schema);
            return obj;
        }

        // A link must point at a current row: unmanaged targets are added, replaced ones are re-pointed to
        // the row now holding their key, removed ones become null.
        private RealmObject ResolveLink(RealmObject target, bool update, Realm realm)
        {
            if (target._row == null) return AddCore(target, update, realm);
            if (target._row.Table.Store == this && target.IsValid) return target;
            var table = GetTable(target.GetType(), realm);
            if (table.Schema.PrimaryKey == null) return null;
            return table.ByKey.TryGetValue(Normalize(table.Schema.GetPrimaryKey(target)), out var row) ? row.Obj : null;
        }

        internal void Remove(IEnumerable<RealmObject> objects)
        {
            CheckWritable();
            lock (DataLock)
            {
                var touched = new HashSet<Table>();
                foreach (var obj in objects)
                {
                    if (obj?._row == null) throw new ArgumentException("Only managed objects can be removed.");
                    var row = obj._row;
                    if (row.Table.Store != this) throw new RealmException("This object is managed by another realm.");
                    if (!obj.IsValid) continue; // already removed (or replaced): nothing to do
                    Backup(row.Table);
                    row.Removed = true;
                    if (row.Key != null && row.Table.ByKey.TryGetValue(row.Key, out var r) && r == row) row.Table.ByKey.Remove(row.Key);
                    touched.Add(row.Table);
                }
                foreach (var table in touched) table.Rows.RemoveAll(r => r.Removed);
            }
        }

        internal void ChangeKey(Row row, string propertyName, object value)
        {
            CheckWritable(row);
            lock (DataLock)
            {
                var table = row.Table;
                var key = Normalize(value);
                if (!Equals(key, row.Key))
                {
                    if (table.ByKey.TryGetValue(key, out var other) && other != row)
                        throw new RealmDuplicatePrimaryKeyValueException($"A {table.Schema.Name} with primary key '{value}' already exists.");
                    Backup(table);
                    if (row.Key != null) table.ByKey.Remove(row.Key);
                    row.Key = key;
                    table.ByKey[key] = row;
                }
                lock (row) row.Values[propertyName] = value;
            }
        }

        private static void Backup(Table table)
        {
            if (table.Backup == null) table.Backup = table.Rows.Select(r => (r, r.Obj)).ToList();
        }

        // Called by the outermost write, holding WriteLock.
        private List<Action> Commit()
        {
            var notifications = new List<Action>();
            lock (DataLock)
            {
                var changes = new List<(Row Row, Dictionary<string, object> Now, List<string> Changed)>();
                try
                {
                    foreach (var table in tables.Values.ToList())
                        FixPlainRows(table);
                    foreach (var table in tables.Values)
                        foreach (var row in table.Rows)
                        {
                            var now = Read(row);
                            var changed = row.Committed == null ? null
                                : now.Where(kv => !SameValue(kv.Value, row.Committed.TryGetValue(kv.Key, out var old) ? old : null)).Select(kv => kv.Key).ToList();
                            changes.Add((row, now, changed));
                        }
                    if (tables.Values.Any(t => t.Backup != null) || changes.Any(c => c.Changed == null || c.Changed.Count > 0))
                    {
                        var lookup = changes.ToDictionary(c => c.Row, c => c.Now);
                        Save(r => lookup[r]);
                    }
                }
                catch
                {
                    Rollback();
                    throw;
                }
                foreach (var table in tables.Values) table.Backup = null;
                foreach (var (row, now, changed) in changes)
                {
                    row.Committed = now;
                    if (changed == null || changed.Count == 0) continue;
                    var targets = row.Views == null ? new List<RealmObject> { row.Obj }
                        : row.Views.Select(w => w.TryGetTarget(out var o) ? o : null).Where(o => o != null).ToList();
                    notifications.Add(() =>
                    {
                        foreach (var target in targets)
                            foreach (var name in changed) target.NotifyChanged(name);
                    });
                }
                lock (collections)
                {
                    collections.RemoveAll(w => !w.TryGetTarget(out _));
                    var live = collections.Select(w => w.TryGetTarget(out var c) ? c : null).Where(c => c != null);
                    foreach (var group in live.GroupBy(c => c.Context))
                    {
                        var members = group.ToList();
                        notifications.Add(() => Refresh(group.Key, members));
                    }
                }
            }
            return notifications;
        }

        // As in Realm, every live collection of a context has advanced to the committed state before
        // any of them notifies.
        private static void Refresh(SynchronizationContext context, List<ILiveCollection> members)
        {
            void Run()
            {
                Exception first = null;
                foreach (var collection in members.Where(c => c.Advance()).ToList())
                {
                    try { collection.Notify(); }
                    catch (Exception ex) { first = first ?? ex; }
                }
                if (first != null) throw first;
            }
            // When the collections' context is the committing thread's own, or they have none, the
            // refresh and its notifications run synchronously before Write returns. Realm delivers
            // collection notifications asynchronously, after the write.
            if (context != null && context != SynchronizationContext.Current) context.Post(_ => Run(), null);
            else Run();
        }

        // Plain objects are changed directly, so links set during the write are resolved here, and a
        // primary key changed on a managed plain object re-keys its row.
        private void FixPlainRows(Table table)
        {
            var schema = table.Schema;
            if (schema.IsWoven) return;
            for (var i = 0; i < table.Rows.Count; i++)
            {
                var row = table.Rows[i];
                foreach (var p in schema.Properties)
                    if (p.IsLink && p.Info.GetValue(row.Obj) is RealmObject target)
                    {
                        var resolved = ResolveLink(target, true, row.Obj._realm);
                        if (!ReferenceEquals(resolved, target)) p.Info.SetValue(row.Obj, resolved);
                    }
                if (schema.PrimaryKey == null) continue;
                var key = Normalize(schema.PrimaryKey.Info.GetValue(row.Obj));
                if (Equals(key, row.Key)) continue;
                if (table.ByKey.TryGetValue(key, out var other) && other != row)
                    throw new RealmDuplicatePrimaryKeyValueException($"A {schema.Name} with primary key '{schema.PrimaryKey.Info.GetValue(row.Obj)}' already exists.");
                table.ByKey.Remove(row.Key);
                row.Key = key;
                table.ByKey[key] = row;
            }
        }

        // Puts every table back as the last commit left it; objects added since become invalid.
        private void Rollback()
        {
            lock (DataLock)
            {
                foreach (var table in tables.Values)
                {
                    if (table.Backup != null)
                    {
                        foreach (var row in table.Rows) row.Removed = true;
                        table.Rows = table.Backup.Select(b => b.Row).ToList();
                        foreach (var (row, obj) in table.Backup)
                        {
                            row.Removed = false;
                            row.Obj = obj;
                        }
                        table.Backup = null;
                    }
                    var pk = table.Schema.PrimaryKey;
                    table.ByKey = new Dictionary<object, Row>();
                    foreach (var row in table.Rows)
                    {
                        if (row.Committed == null) continue;
                        if (row.Values != null)
                            lock (row)
                            {
                                row.Values.Clear();
                                foreach (var kv in row.Committed) row.Values[kv.Key] = kv.Value;
                            }
                        else
                            foreach (var p in table.Schema.Properties) p.Info.SetValue(row.Obj, row.Committed[p.Name]);
                        row.Key = pk == null ? null : Normalize(row.Committed[pk.Name]);
                        if (row.Key != null) table.ByKey[row.Key] = row;
                    }
                }
            }
        }

        internal void Register(ILiveCollection collection)
        {
            lock (collections) collections.Add(new WeakReference<ILiveCollection>(collection));
        }

        private static bool SameValue(object a, object b) =>
            a is RealmObject ra || b is RealmObject ? SameObject(a as RealmObject, b as RealmObject) : Equals(a, b);

        // ---- file -------------------------------------------------------------------------------------
        // { "SchemaVersion": n, "Tables": { "ClassName": [ { "Property": value, ... }, ... ] } }
        // Dates are round-trip ("o") strings; a link is { "type": class name, "key": primary key } or null.

        private void Save(Func<Row, Dictionary<string, object>> read)
        {
            // The store is saved as JSON, written in full to a temporary file that then replaces
            // the old one. Realm keeps its own binary file format and does not rewrite the whole
            // file on each commit.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var temp = path + ".tmp";
            using (var writer = new JsonTextWriter(new StreamWriter(temp)))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("SchemaVersion");
                writer.WriteValue(schemaVersion);
                writer.WritePropertyName("Tables");
                writer.WriteStartObject();
                foreach (var kv in unread)
                {
                    writer.WritePropertyName(kv.Key);
                    kv.Value.WriteTo(writer);
                }
                foreach (var table in tables.Values)
                {
                    writer.WritePropertyName(table.Schema.Name);
                    writer.WriteStartArray();
                    foreach (var row in table.Rows)
                    {
                        var values = read(row);
                        writer.WriteStartObject();
                        foreach (var p in table.Schema.Properties)
                        {
                            writer.WritePropertyName(p.Name);
                            ToToken(values[p.Name]).WriteTo(writer);
                        }
                        writer.WriteEndObject();
                    }
                    writer.WriteEndArray();
                }
                writer.WriteEndObject();
                writer.WriteEndObject();
            }
            if (File.Exists(path)) File.Replace(temp, path, null);
            else File.Move(temp, path);
        }

        private static JToken ToToken(object value)
        {
            switch (value)
            {
                case null: return JValue.CreateNull();
                case RealmObject target:
                    var schema = ObjectSchema.FromType(target.GetType());
                    // Realm persists links to objects of classes without a primary key. Here such
                    // a link is saved as null, so it reads null after the file is loaded again.
                    if (schema.PrimaryKey == null) return JValue.CreateNull(); // links need a primary key to persist
                    return new JObject { ["type"] = schema.Name, ["key"] = ToToken(schema.GetPrimaryKey(target)) };
                case DateTimeOffset d: return new JValue(d.ToString("o", CultureInfo.InvariantCulture));
                case DateTime d: return new JValue(d.ToString("o", CultureInfo.InvariantCulture));
                case Enum e: return new JValue(Convert.ToInt64(e, CultureInfo.InvariantCulture));
                default: return new JValue(value); // strings, numbers, bools, Guid, byte[]
            }
        }

        private static object FromToken(JToken token, Property p)
        {
            var type = Nullable.GetUnderlyingType(p.Type) ?? p.Type;
            if (token.Type == JTokenType.Null) return p.DefaultValue;
            try
            {
                if (type == typeof(DateTimeOffset))
                    return DateTimeOffset.Parse((string)token, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (type == typeof(DateTime))
                    return DateTime.Parse((string)token, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (type.IsEnum) return Enum.ToObject(type, (long)token);
                return token.ToObject(type);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is JsonException || ex is OverflowException)
            {
                return p.DefaultValue; // the stored value no longer fits the property's type
            }
        }
    }
}
