// Stand-in for the Realm .NET package (Realms.Schema namespace): the description of a model class that the
// store works from, built by reflection (persisted properties, primary key, backlinks, woven helper).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Realms.Weaving;

namespace Realms.Schema
{
    /// <summary>One persisted property: a scalar value, or a link to another model object.</summary>
    public sealed class Property
    {
        internal Property(PropertyInfo info, bool isPrimaryKey)
        {
            Info = info;
            IsPrimaryKey = isPrimaryKey;
            DefaultValue = info.PropertyType.IsValueType ? Activator.CreateInstance(info.PropertyType) : null;
        }

        public string Name => Info.Name;
        public Type Type => Info.PropertyType;
        public bool IsPrimaryKey { get; }
        public bool IsLink => typeof(RealmObject).IsAssignableFrom(Type);
        internal PropertyInfo Info { get; }
        internal object DefaultValue { get; }
    }

    /// <summary>
    /// What the store knows of a model class. Woven classes ([Woven]) persist their [WovenProperty]
    /// properties through a per-row value store. Plain classes persist their public auto-properties
    /// (public get and set, a compiler-generated backing field, not [Ignored], scalar or RealmObject type);
    /// a property with custom accessors such as Recepcion.Selected is not stored.
    /// </summary>
    public sealed class ObjectSchema
    {
        private static readonly ConcurrentDictionary<Type, ObjectSchema> Cache = new ConcurrentDictionary<Type, ObjectSchema>();

        private ObjectSchema(Type type)
        {
            Type = type;
            var woven = type.GetCustomAttribute<WovenAttribute>(true);
            if (woven != null)
                Helper = (IRealmObjectHelper)Activator.CreateInstance(woven.HelperType, nonPublic: true);

            var props = new List<Property>();
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.DeclaringType == typeof(RealmObject) || p.GetIndexParameters().Length > 0) continue;
                var backlink = p.GetCustomAttribute<BacklinkAttribute>();
                if (backlink != null)
                {
                    var field = BackingField(p);
                    var source = p.PropertyType.IsGenericType ? p.PropertyType.GetGenericArguments()[0] : null;
                    var sourceProp = source?.GetProperty(backlink.Property);
                    if (field != null && sourceProp != null) Backlinks.Add((field, source, sourceProp));
                    continue;
                }
                if (p.GetGetMethod() == null || p.GetSetMethod() == null || p.IsDefined(typeof(IgnoredAttribute))) continue;
                if (Helper != null ? !p.IsDefined(typeof(WovenPropertyAttribute))
                                   : BackingField(p) == null || !(IsScalar(p.PropertyType) || typeof(RealmObject).IsAssignableFrom(p.PropertyType)))
                    continue;
                var prop = new Property(p, p.IsDefined(typeof(PrimaryKeyAttribute)));
                props.Add(prop);
                if (prop.IsPrimaryKey && PrimaryKey == null) PrimaryKey = prop;
            }
            Properties = props;
        }

        public static ObjectSchema FromType(Type type) => Cache.GetOrAdd(type, t => new ObjectSchema(t));

        /// <summary>The class name, which is also the table name in the file.</summary>
        public string Name => Type.Name;
        public Type Type { get; }
        public IReadOnlyList<Property> Properties { get; }
        public Property PrimaryKey { get; }
        public bool IsWoven => Helper != null;

        internal IRealmObjectHelper Helper { get; }
        internal List<(FieldInfo Field, Type Source, PropertyInfo SourceProperty)> Backlinks { get; } = new List<(FieldInfo, Type, PropertyInfo)>();

        internal RealmObject CreateInstance() =>
            Helper != null ? Helper.CreateInstance() : (RealmObject)Activator.CreateInstance(Type, nonPublic: true);

        /// <summary>The primary-key value: from the woven helper, or from the [PrimaryKey] property.</summary>
        internal object GetPrimaryKey(RealmObject obj)
        {
            if (PrimaryKey == null) return null;
            if (Helper != null) return Helper.TryGetPrimaryKeyValue(obj, out var value) ? value : null;
            return PrimaryKey.Info.GetValue(obj);
        }

        private static FieldInfo BackingField(PropertyInfo p) =>
            p.DeclaringType.GetField($"<{p.Name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);

        private static bool IsScalar(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTimeOffset)
                || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }
    }
}
