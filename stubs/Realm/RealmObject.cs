// Stand-in for the Realm .NET package (Realms namespace): RealmObject, the base class of the app's model
// classes, with the value accessors that woven classes (Weaver.Generated.cs) call while managed.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Realms
{
    /// <summary>
    /// Base class of stored objects. Unmanaged until added to a realm (or loaded from one).
    /// Woven classes keep their managed values in the row's value store, shared by every managed instance
    /// of that row. Plain classes keep their values in the instance itself: the instance is the row.
    /// </summary>
    public class RealmObject : INotifyPropertyChanged
    {
        internal Row _row;
        internal Realm _realm;

        /// <summary>True once added to, or loaded from, a realm (stays true after removal; see IsValid).</summary>
        [JsonIgnore]
        public bool IsManaged => _row != null;

        /// <summary>The realm this object was added through or loaded by; null while unmanaged.</summary>
        [JsonIgnore]
        public Realm Realm => _realm;

        /// <summary>
        /// False once the row was removed, the realm deleted, a rolled-back write added it, or (plain classes)
        /// another instance replaced it through Add(update: true). Unmanaged objects are valid.
        /// </summary>
        [JsonIgnore]
        public bool IsValid => _row == null || _row.IsCurrent(this);

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        internal void NotifyChanged(string propertyName) => RaisePropertyChanged(propertyName);

        protected string GetStringValue(string propertyName) => Get<string>(propertyName);
        protected bool GetBooleanValue(string propertyName) => Get<bool>(propertyName);
        protected double GetDoubleValue(string propertyName) => Get<double>(propertyName);
        protected DateTimeOffset GetDateTimeOffsetValue(string propertyName) => Get<DateTimeOffset>(propertyName);

        protected void SetStringValue(string propertyName, string value) => Set(propertyName, value);
        protected void SetBooleanValue(string propertyName, bool value) => Set(propertyName, value);
        protected void SetDoubleValue(string propertyName, double value) => Set(propertyName, value);
        protected void SetDateTimeOffsetValue(string propertyName, DateTimeOffset value) => Set(propertyName, value);

        /// <summary>Sets the primary key of a managed object; another row already using the value makes it throw.</summary>
        protected void SetStringValueUnique(string propertyName, string value)
        {
            var row = ManagedRow();
            row.Table.Store.ChangeKey(row, propertyName, value);
        }

        // A removed row keeps its last values readable (bindings may still show it); writes to it throw.
        private T Get<T>(string propertyName)
        {
            var row = ManagedRow();
            lock (row)
                return row.Values.TryGetValue(propertyName, out var v) && v is T t ? t : default;
        }

        private void Set(string propertyName, object value)
        {
            var row = ManagedRow();
            row.Table.Store.CheckWritable(row);
            lock (row)
                row.Values[propertyName] = value;
        }

        private Row ManagedRow()
        {
            if (_row?.Values == null)
                throw new InvalidOperationException("Only managed objects of woven classes keep values in a realm row.");
            return _row;
        }
    }
}
