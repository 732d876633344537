// Stand-in for the Realm .NET package (Realms namespace): attributes, exceptions, configuration and the
// woven-helper interface that the app's model classes use.
using System;
using System.IO;

namespace Realms
{
    /// <summary>Marks the primary-key property of a model class.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute { }

    /// <summary>Marks a property that is not persisted.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IgnoredAttribute : Attribute { }

    /// <summary>Marks an IQueryable property computed from the objects whose <see cref="Property"/> points here.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class BacklinkAttribute : Attribute
    {
        public BacklinkAttribute(string property) { Property = property; }
        public string Property { get; }
    }

    /// <summary>Linker hint in the real package; has no effect here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public PreserveAttribute() { }
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }

    /// <summary>Names the helper type of a woven model class (see <see cref="Weaving.IRealmObjectHelper"/>).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType) { HelperType = helperType; }
        public Type HelperType { get; }
    }

    /// <summary>Marks a persisted property of a woven class (its value lives in the row store while managed).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute { }

    /// <summary>Base class of the errors this store raises.</summary>
    public class RealmException : Exception
    {
        public RealmException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>Thrown when an object is added (without update) or re-keyed to a primary key that already exists.</summary>
    public class RealmDuplicatePrimaryKeyValueException : RealmException
    {
        public RealmDuplicatePrimaryKeyValueException(string message) : base(message) { }
    }

    /// <summary>Where files are kept when a configuration gives no absolute path. The phone host sets it.</summary>
    public static class InteropConfig
    {
        private static string _folder;

        public static string DefaultStorageFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_folder))
                {
                    var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    _folder = string.IsNullOrEmpty(personal) ? Directory.GetCurrentDirectory() : personal;
                }
                return _folder;
            }
            set => _folder = value;
        }
    }

    /// <summary>Names a store file and the schema version the app expects of it.</summary>
    public class RealmConfiguration
    {
        public RealmConfiguration(string optionalPath = null)
        {
            var folder = InteropConfig.DefaultStorageFolder;
            DatabasePath = string.IsNullOrEmpty(optionalPath) ? Path.Combine(folder, "default.realm")
                : Path.IsPathRooted(optionalPath) ? optionalPath : Path.Combine(folder, optionalPath);
        }

        public ulong SchemaVersion { get; set; }

        public string DatabasePath { get; }
    }
}

namespace Realms.Weaving
{
    /// <summary>Per-class helper of a woven model class (a private nested class named by [Woven]).</summary>
    public interface IRealmObjectHelper
    {
        /// <summary>Creates an unmanaged instance.</summary>
        RealmObject CreateInstance();

        /// <summary>Called after the instance became managed: writes its unmanaged field values to the row.</summary>
        void CopyToRealm(RealmObject instance, bool update, bool skipDefaults);

        /// <summary>Reads the primary key; false when the class has none.</summary>
        bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
    }
}
