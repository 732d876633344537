/*
 * Defines three Realm object types: Producto, Sucursal and Usuario. Each has a string RegistroID
 * primary key, a LastUpdate timestamp, a Deleted flag, an Empresa string and its own further
 * fields. While an object is unmanaged, every persisted property reads and writes a private
 * backing field; once IsManaged is true, it goes to the Realm accessors by property name instead.
 * Each class names a private RealmHelper in its Woven attribute, and Realm uses that helper to
 * create blank instances, to copy backing-field values into storage when an unmanaged object
 * becomes managed, and to read the primary key. Sucursal also has Ignored, unpersisted properties
 * that derive display flags, icons and a map position from its stored fields.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Realms;
using Realms.Schema;
using Realms.Weaving;

#pragma warning disable 8019
#pragma warning disable 8600
#pragma warning disable 8602
#pragma warning disable 8603
#pragma warning disable 8618

namespace lanvaNix.Models
{
    /// <summary>
    /// Producto is stored by Realm and keyed by RegistroID. Woven points Realm at the nested
    /// RealmHelper, and Preserve(AllMembers) keeps the linker from stripping any of its members.
    /// </summary>
    [global::Realms.Preserve(AllMembers = true)]
    [global::Realms.Woven(typeof(RealmHelper))]
    public class Producto : RealmObject, IBaseRealmObject
    {
        #region Persisted properties

        /// <summary>
        /// Holds the key only while the object is unmanaged. Once the object is managed, the getter
        /// and setter bypass this field, so it keeps whatever value it had before and can differ
        /// from the stored key. It is hidden from the debugger so that only the property shows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RegistroID;
        /// <summary>
        /// This is the primary key. TryGetPrimaryKeyValue hands this value to Realm, and it is the
        /// only Producto property written with the unique-value setter.
        /// </summary>
        [PrimaryKey]
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string RegistroID
        {
            // The string literal must match the persisted property name exactly. Renaming the
            // property without changing the literal would make the accessor look up a name that no
            // longer matches the stored property.
            get => IsManaged ? GetStringValue("RegistroID") : _RegistroID;
            set
            {
                // An unmanaged object has no storage yet, so the value goes into the backing field
                // and PropertyChanged is raised here. This is the only path in the setter that
                // raises PropertyChanged.
                if (!IsManaged)
                {
                    _RegistroID = value;
                    RaisePropertyChanged("RegistroID");
                    return;
                }

                // On the managed path the unique-value setter is used because this is the key.
                // Realm rejects changing the key of an object it already stores, and like every
                // managed write here, this must run inside a write transaction.
                SetStringValueUnique("RegistroID", value);
            }
        }

        /// <summary>
        /// CopyToRealm writes this timestamp without checking skipDefaults. A LastUpdate that was
        /// never set is therefore stored as default(DateTimeOffset) rather than being skipped.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTimeOffset _LastUpdate;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public DateTimeOffset LastUpdate
        {
            // An unmanaged Producto whose LastUpdate was never assigned returns
            // default(DateTimeOffset) from the backing field.
            get => IsManaged ? GetDateTimeOffsetValue("LastUpdate") : _LastUpdate;
            set
            {
                if (!IsManaged)
                {
                    _LastUpdate = value;
                    RaisePropertyChanged("LastUpdate");
                    return;
                }

                // This managed write raises no PropertyChanged in this code; only the unmanaged
                // branch above does.
                SetDateTimeOffsetValue("LastUpdate", value);
            }
        }

        /// <summary>
        /// The field defaults to false. When CopyToRealm runs with skipDefaults true, a false value
        /// is not written.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Boolean _Deleted;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Boolean Deleted
        {
            get => IsManaged ? GetBooleanValue("Deleted") : _Deleted;
            set
            {
                if (!IsManaged)
                {
                    _Deleted = value;
                    RaisePropertyChanged("Deleted");
                    return;
                }

                // This only stores the boolean. Nothing in this code removes the object or hides
                // it from queries.
                SetBooleanValue("Deleted", value);
            }
        }

        /// <summary>
        /// CopyToRealm skips this field when it is null and skipDefaults is true. An empty string
        /// is not null, so it is still written.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Empresa;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Empresa
        {
            get => IsManaged ? GetStringValue("Empresa") : _Empresa;
            set
            {
                if (!IsManaged)
                {
                    _Empresa = value;
                    RaisePropertyChanged("Empresa");
                    return;
                }

                SetStringValue("Empresa", value);
            }
        }

        /// <summary>
        /// This follows the same copy rule as Empresa: with skipDefaults true, only null is
        /// skipped.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Titulo;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Titulo
        {
            // On an unmanaged object, a Titulo that was never set reads back as null from the
            // backing field.
            get => IsManaged ? GetStringValue("Titulo") : _Titulo;
            set
            {
                if (!IsManaged)
                {
                    _Titulo = value;
                    RaisePropertyChanged("Titulo");
                    return;
                }

                SetStringValue("Titulo", value);
            }
        }

        /// <summary>
        /// This field is written with the plain string setter, not the unique one. No uniqueness is
        /// enforced here, so two Producto objects can share a Codigo.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Codigo;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Codigo
        {
            get => IsManaged ? GetStringValue("Codigo") : _Codigo;
            set
            {
                if (!IsManaged)
                {
                    _Codigo = value;
                    RaisePropertyChanged("Codigo");
                    return;
                }

                SetStringValue("Codigo", value);
            }
        }

        /// <summary>
        /// With skipDefaults true, CopyToRealm compares this field against 0.0. Both 0.0 and -0.0
        /// equal it and are skipped, while NaN never equals it and is always written.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Double _Orden;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Double Orden
        {
            get => IsManaged ? GetDoubleValue("Orden") : _Orden;
            set
            {
                if (!IsManaged)
                {
                    _Orden = value;
                    RaisePropertyChanged("Orden");
                    return;
                }

                // The managed double write stores the value as given; nothing here rounds or
                // range-checks it.
                SetDoubleValue("Orden", value);
            }
        }

        #endregion

        /// <summary>
        /// CreateInstance calls this parameterless constructor to produce an unmanaged Producto
        /// whose backing fields all hold their type defaults. Preserve keeps the linker from
        /// removing it.
        /// </summary>
        [global::Realms.Preserve()]
        public Producto() : base()
        {
        }

        /// <summary>
        /// This is Realm's per-type hook for Producto, found through the Woven attribute. It holds
        /// no fields, so one helper instance can serve any number of Producto objects.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            /// <summary>
            /// Create an instance of this class, unmanaged.
            /// </summary>
            /// <returns>An instance of the Producto class.</returns>
            public RealmObject CreateInstance()
            {
                // The returned object is unmanaged, so its properties use the backing fields until
                // Realm manages it.
                return new Producto();
            }

            /// <summary>
            /// Copy the unmanaged values of an instance into its managed properties.
            /// </summary>
            /// <param name="instance">The object whose values are copied.</param>
            /// <param name="update">Indicates whether this is an update of an existing object.</param>
            /// <param name="skipDefaults">Whether the copy operation should skip properties that have default values.</param>
            [global::Realms.Preserve()]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast throws InvalidCastException if any other RealmObject type is passed in.
                // Each helper handles only its own class.
                var obj = (Producto)instance;
                // The instance is already managed when this runs, so each assignment goes through
                // the managed setter and moves a backing-field value into storage. RegistroID is
                // not copied here, and LastUpdate is written regardless of skipDefaults.
                obj.LastUpdate = obj._LastUpdate;
                // With skipDefaults true, a value equal to its type default is left out: false for
                // Deleted, null for the strings, 0.0 for Orden. For example, _Titulo null and
                // _Orden 2.5 writes Orden but not Titulo. With skipDefaults false, both are
                // written and Titulo is stored as null.
                if(!skipDefaults || obj._Deleted != default(Boolean)) obj.Deleted = obj._Deleted;
                if(!skipDefaults || obj._Empresa != default(string)) obj.Empresa = obj._Empresa;
                if(!skipDefaults || obj._Titulo != default(string)) obj.Titulo = obj._Titulo;
                if(!skipDefaults || obj._Codigo != default(string)) obj.Codigo = obj._Codigo;
                // Orden is written only when skipDefaults is false or its value is not 0.0. For
                // example, -1 is written and 0.0 is skipped.
                if(!skipDefaults || obj._Orden != default(Double)) obj.Orden = obj._Orden;
            }

            /// <summary>
            /// Retrieve the primary key value of an instance.
            /// </summary>
            /// <param name="instance">The object to retrieve the primary key from.</param>
            /// <param name="value">The primary key value if exists, null otherwise.</param>
            /// <returns>True if the object's schema contains a primary key, false otherwise.</returns>
            [global::Realms.Preserve()]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // The cast has the same single-type requirement as in CopyToRealm.
                var obj = (Producto)instance;
                // The key is read through the property getter, so on an unmanaged object it comes
                // from _RegistroID. A null key is passed on unchanged.
                value = obj.RegistroID;
                // Returns true on every call, even when RegistroID is null, because this type's
                // schema always declares a primary key.
                return true;
            }

            /// <summary>
            /// The helper is stateless; Preserve keeps this constructor so the helper can be
            /// created from its type.
            /// </summary>
            [global::Realms.Preserve()]
            public RealmHelper()
            {
            }
        }
    }

    /// <summary>
    /// Sucursal uses the same key, timestamp, Deleted and Empresa pattern as Producto, plus many
    /// string fields and three doubles: Latitud, Longitud and Orden. Its Ignored properties are not
    /// persisted. HasSucursal is true only when both coordinates are non-zero, so Latitud 0 with
    /// Longitud -58.4 gives false and MapButton returns an empty string. FavIcon returns the star
    /// icon for Orden -1 and an empty string for Orden 0.
    /// </summary>
    [global::Realms.Preserve(AllMembers = true)]
    [global::Realms.Woven(typeof(RealmHelper))]
    public class Sucursal : RealmObject, IBaseRealmObject
    {
        #region Persisted properties

        /// <summary>
        /// This backing field follows the same rules as in Producto: it is used only while the
        /// object is unmanaged and is not updated by managed writes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RegistroID;
        /// <summary>
        /// RegistroID is the only Sucursal property that goes through the unique-value setter.
        /// TryGetPrimaryKeyValue returns it as the key.
        /// </summary>
        [PrimaryKey]
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string RegistroID
        {
            // The literal must stay equal to the property name, or the managed read would not find
            // the stored value.
            get => IsManaged ? GetStringValue("RegistroID") : _RegistroID;
            set
            {
                // The unmanaged branch is the only place where this setter raises PropertyChanged.
                if (!IsManaged)
                {
                    _RegistroID = value;
                    RaisePropertyChanged("RegistroID");
                    return;
                }

                // Realm rejects changing the stored key, and this call needs a write transaction
                // like the other managed setters.
                SetStringValueUnique("RegistroID", value);
            }
        }

        /// <summary>
        /// CopyToRealm always writes this field, even when skipDefaults is true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTimeOffset _LastUpdate;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public DateTimeOffset LastUpdate
        {
            get => IsManaged ? GetDateTimeOffsetValue("LastUpdate") : _LastUpdate;
            set
            {
                if (!IsManaged)
                {
                    _LastUpdate = value;
                    RaisePropertyChanged("LastUpdate");
                    return;
                }

                SetDateTimeOffsetValue("LastUpdate", value);
            }
        }

        /// <summary>
        /// A false value is skipped when CopyToRealm runs with skipDefaults true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Boolean _Deleted;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Boolean Deleted
        {
            get => IsManaged ? GetBooleanValue("Deleted") : _Deleted;
            set
            {
                if (!IsManaged)
                {
                    _Deleted = value;
                    RaisePropertyChanged("Deleted");
                    return;
                }

                SetBooleanValue("Deleted", value);
            }
        }

        /// <summary>
        /// A null value is skipped under skipDefaults; an empty string is still copied.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Empresa;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Empresa
        {
            get => IsManaged ? GetStringValue("Empresa") : _Empresa;
            set
            {
                if (!IsManaged)
                {
                    _Empresa = value;
                    RaisePropertyChanged("Empresa");
                    return;
                }

                SetStringValue("Empresa", value);
            }
        }

        /// <summary>
        /// Nombre follows the same null-skip rule; none of the derived properties read it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Nombre;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Nombre
        {
            get => IsManaged ? GetStringValue("Nombre") : _Nombre;
            set
            {
                if (!IsManaged)
                {
                    _Nombre = value;
                    RaisePropertyChanged("Nombre");
                    return;
                }

                SetStringValue("Nombre", value);
            }
        }

        /// <summary>
        /// This is stored with the plain string setter, so the code here does not enforce
        /// uniqueness.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Codigo;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Codigo
        {
            get => IsManaged ? GetStringValue("Codigo") : _Codigo;
            set
            {
                if (!IsManaged)
                {
                    _Codigo = value;
                    RaisePropertyChanged("Codigo");
                    return;
                }

                SetStringValue("Codigo", value);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Direccion;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Direccion
        {
            get => IsManaged ? GetStringValue("Direccion") : _Direccion;
            set
            {
                if (!IsManaged)
                {
                    _Direccion = value;
                    RaisePropertyChanged("Direccion");
                    return;
                }

                SetStringValue("Direccion", value);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Ciudad;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Ciudad
        {
            get => IsManaged ? GetStringValue("Ciudad") : _Ciudad;
            set
            {
                if (!IsManaged)
                {
                    _Ciudad = value;
                    RaisePropertyChanged("Ciudad");
                    return;
                }

                SetStringValue("Ciudad", value);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Pais;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Pais
        {
            get => IsManaged ? GetStringValue("Pais") : _Pais;
            set
            {
                if (!IsManaged)
                {
                    _Pais = value;
                    RaisePropertyChanged("Pais");
                    return;
                }

                SetStringValue("Pais", value);
            }
        }

        /// <summary>
        /// Horario is only stored and read here; HorarioIcon returns a fixed icon no matter what
        /// this field holds.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Horario;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Horario
        {
            get => IsManaged ? GetStringValue("Horario") : _Horario;
            set
            {
                if (!IsManaged)
                {
                    _Horario = value;
                    RaisePropertyChanged("Horario");
                    return;
                }

                SetStringValue("Horario", value);
            }
        }

        /// <summary>
        /// HasTelefono reads this field and TelefonoVentas. If either is non-empty, PhoneButton
        /// returns an icon. An empty string counts as unset, just like null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _TelefonoOficina;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string TelefonoOficina
        {
            get => IsManaged ? GetStringValue("TelefonoOficina") : _TelefonoOficina;
            set
            {
                if (!IsManaged)
                {
                    _TelefonoOficina = value;
                    RaisePropertyChanged("TelefonoOficina");
                    return;
                }

                SetStringValue("TelefonoOficina", value);
            }
        }

        /// <summary>
        /// Setting only TelefonoVentas to a non-empty string is enough to make HasTelefono true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _TelefonoVentas;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string TelefonoVentas
        {
            get => IsManaged ? GetStringValue("TelefonoVentas") : _TelefonoVentas;
            set
            {
                if (!IsManaged)
                {
                    _TelefonoVentas = value;
                    RaisePropertyChanged("TelefonoVentas");
                    return;
                }

                SetStringValue("TelefonoVentas", value);
            }
        }

        /// <summary>
        /// HasEmail and EmailButton depend on this field. Both null and "" give an empty
        /// EmailButton.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Email;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Email
        {
            get => IsManaged ? GetStringValue("Email") : _Email;
            set
            {
                if (!IsManaged)
                {
                    _Email = value;
                    RaisePropertyChanged("Email");
                    return;
                }

                SetStringValue("Email", value);
            }
        }

        /// <summary>
        /// ImagenId is stored as a plain string; nothing in this class derives a value from it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ImagenId;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string ImagenId
        {
            get => IsManaged ? GetStringValue("ImagenId") : _ImagenId;
            set
            {
                if (!IsManaged)
                {
                    _ImagenId = value;
                    RaisePropertyChanged("ImagenId");
                    return;
                }

                SetStringValue("ImagenId", value);
            }
        }

        /// <summary>
        /// HasSucursal and Position read this value. Exactly 0.0 counts as no coordinates for
        /// HasSucursal, and CopyToRealm also skips 0.0 when skipDefaults is true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Double _Latitud;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Double Latitud
        {
            get => IsManaged ? GetDoubleValue("Latitud") : _Latitud;
            set
            {
                if (!IsManaged)
                {
                    _Latitud = value;
                    RaisePropertyChanged("Latitud");
                    return;
                }

                SetDoubleValue("Latitud", value);
            }
        }

        /// <summary>
        /// HasSucursal needs this to be non-zero too. Any magnitude above Double.Epsilon counts, so
        /// even a tiny value like 1e-300 passes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Double _Longitud;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Double Longitud
        {
            get => IsManaged ? GetDoubleValue("Longitud") : _Longitud;
            set
            {
                if (!IsManaged)
                {
                    _Longitud = value;
                    RaisePropertyChanged("Longitud");
                    return;
                }

                SetDoubleValue("Longitud", value);
            }
        }

        /// <summary>
        /// A negative Orden makes FavIcon return the star. Zero is skipped by CopyToRealm when
        /// skipDefaults is true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Double _Orden;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Double Orden
        {
            get => IsManaged ? GetDoubleValue("Orden") : _Orden;
            set
            {
                if (!IsManaged)
                {
                    _Orden = value;
                    RaisePropertyChanged("Orden");
                    return;
                }

                // Because FavIcon and the other derived values read through the properties, they
                // follow managed and unmanaged values alike.
                SetDoubleValue("Orden", value);
            }
        }

        #endregion

        /// <summary>
        /// Returns true if the Sucursal's Latitud and Longitud are set (both are doubles).
        /// </summary>
        [Ignored]
        public bool HasSucursal => Math.Abs(Latitud) > Double.Epsilon && Math.Abs(Longitud) > Double.Epsilon;

        /// <summary>
        /// Returns true if the Sucursal's TelefonoVentas or TelefonoOficina is set (both are strings).
        /// </summary>
        [Ignored]
        public bool HasTelefono => !string.IsNullOrEmpty(this?.TelefonoVentas) || !string.IsNullOrEmpty(this?.TelefonoOficina);

        /// <summary>
        /// Returns true if the Sucursal's Email is set (it's a string).
        /// </summary>
        [Ignored]
        public bool HasEmail => !string.IsNullOrEmpty(Email);

        /// <summary>
        /// Returns the star icon when the sucursal's Orden is negative, otherwise empty.
        /// </summary>
        [Ignored]
        public string FavIcon => Orden < 0 ? Helpers.Icon.FAStar : string.Empty;

        /// <summary>
        /// Returns the map icon.
        /// </summary>
        [Ignored]
        public string MapaIcon => Helpers.Icon.FAMapMarker;

        /// <summary>
        /// Returns the phone icon.
        /// </summary>
        [Ignored]
        public string PhoneIcon => Helpers.Icon.FAPhone;

        /// <summary>
        /// Returns the e-mail icon.
        /// </summary>
        [Ignored]
        public string EmailIcon => Helpers.Icon.FAEnvelope;

        /// <summary>
        /// Returns the horario icon.
        /// </summary>
        [Ignored]
        public string HorarioIcon => Helpers.Icon.FAClockO;

        /// <summary>
        /// Returns the map button icon (used when the sucursal has coordinates, if not, it will be empty).
        /// </summary>
        [Ignored]
        public string MapButton => HasSucursal ? Helpers.Icon.FAMapO : string.Empty;

        /// <summary>
        /// Returns the phone button icon (used when sucursal has a phone, if not, it will be empty).
        /// </summary>
        [Ignored]
        public string PhoneButton => HasTelefono ? Helpers.Icon.FAVolumeControlPhone : string.Empty;

        /// <summary>
        /// Returns the email button icon (used when sucursal has an email address, if not, it will be empty).
        /// </summary>
        [Ignored]
        public string EmailButton => HasEmail ? Helpers.Icon.FAEnvelopeOpen : string.Empty;

        /// <summary>
        /// Returns a new GPS Coordinates Position from the sucursal's Latitude and Longitude.
        /// </summary>
        [Ignored]
        public Xamarin.Forms.Maps.Position Position => new Xamarin.Forms.Maps.Position(Latitud, Longitud);

        /// <summary>
        /// CreateInstance uses this parameterless constructor to make an unmanaged Sucursal with
        /// default fields. Preserve keeps the linker from removing it.
        /// </summary>
        [global::Realms.Preserve()]
        public Sucursal() : base()
        {
        }

        /// <summary>
        /// This is Sucursal's own stateless helper. It is separate from Producto's RealmHelper
        /// despite the shared name, because each is nested in its class.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            /// <summary>
            /// Create an instance of this class, unmanaged.
            /// </summary>
            /// <returns>An instance of the Sucursal class.</returns>
            public RealmObject CreateInstance()
            {
                // The returned object reads and writes its backing fields until Realm manages it.
                return new Sucursal();
            }

            /// <summary>
            /// Copy the unmanaged values of an instance into its managed properties.
            /// </summary>
            /// <param name="instance">The object whose values are copied.</param>
            /// <param name="update">Indicates whether this is an update of an existing object.</param>
            /// <param name="skipDefaults">Whether the copy operation should skip properties that have default values.</param>
            [global::Realms.Preserve()]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast throws InvalidCastException for any type other than Sucursal.
                var obj = (Sucursal)instance;
                // The object is managed at this point, so each assignment copies a backing-field
                // value into storage. LastUpdate is always written; RegistroID is not copied here.
                obj.LastUpdate = obj._LastUpdate;
                if(!skipDefaults || obj._Deleted != default(Boolean)) obj.Deleted = obj._Deleted;
                // With skipDefaults true, each string below is written only when it is non-null.
                // For example, _Ciudad "" is written and _Ciudad null is skipped.
                if(!skipDefaults || obj._Empresa != default(string)) obj.Empresa = obj._Empresa;
                if(!skipDefaults || obj._Nombre != default(string)) obj.Nombre = obj._Nombre;
                if(!skipDefaults || obj._Codigo != default(string)) obj.Codigo = obj._Codigo;
                if(!skipDefaults || obj._Direccion != default(string)) obj.Direccion = obj._Direccion;
                if(!skipDefaults || obj._Ciudad != default(string)) obj.Ciudad = obj._Ciudad;
                if(!skipDefaults || obj._Pais != default(string)) obj.Pais = obj._Pais;
                if(!skipDefaults || obj._Horario != default(string)) obj.Horario = obj._Horario;
                if(!skipDefaults || obj._TelefonoOficina != default(string)) obj.TelefonoOficina = obj._TelefonoOficina;
                if(!skipDefaults || obj._TelefonoVentas != default(string)) obj.TelefonoVentas = obj._TelefonoVentas;
                if(!skipDefaults || obj._Email != default(string)) obj.Email = obj._Email;
                if(!skipDefaults || obj._ImagenId != default(string)) obj.ImagenId = obj._ImagenId;
                // With skipDefaults true, coordinates of exactly 0.0 are not written, which
                // matches how HasSucursal treats 0.0 as unset.
                if(!skipDefaults || obj._Latitud != default(Double)) obj.Latitud = obj._Latitud;
                if(!skipDefaults || obj._Longitud != default(Double)) obj.Longitud = obj._Longitud;
                // Orden follows the same rule: -1 is written, 0.0 is skipped when skipDefaults is
                // true.
                if(!skipDefaults || obj._Orden != default(Double)) obj.Orden = obj._Orden;
            }

            /// <summary>
            /// Retrieve the primary key value of an instance.
            /// </summary>
            /// <param name="instance">The object to retrieve the primary key from.</param>
            /// <param name="value">The primary key value if exists, null otherwise.</param>
            /// <returns>True if the object's schema contains a primary key, false otherwise.</returns>
            [global::Realms.Preserve()]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // The cast throws for a non-Sucursal instance.
                var obj = (Sucursal)instance;
                // The key is read through the getter, so an unmanaged instance yields _RegistroID,
                // which may be null.
                value = obj.RegistroID;
                // Returns true on every call, whatever RegistroID holds.
                return true;
            }

            /// <summary>
            /// The helper holds no state; Preserve keeps this constructor available.
            /// </summary>
            [global::Realms.Preserve()]
            public RealmHelper()
            {
            }
        }
    }

    /// <summary>
    /// Usuario has the same key, timestamp, Deleted and Empresa layout, plus Cuenta, Nombre,
    /// FotoPerfil and a second timestamp, LastLogin. It has no derived properties.
    /// </summary>
    [global::Realms.Preserve(AllMembers = true)]
    [global::Realms.Woven(typeof(RealmHelper))]
    public class Usuario : RealmObject, IBaseRealmObject
    {
        #region Persisted properties

        /// <summary>
        /// The key's backing field is used only while the object is unmanaged.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RegistroID;
        /// <summary>
        /// RegistroID is the only Usuario property written with the unique-value setter.
        /// </summary>
        [PrimaryKey]
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string RegistroID
        {
            get => IsManaged ? GetStringValue("RegistroID") : _RegistroID;
            set
            {
                if (!IsManaged)
                {
                    _RegistroID = value;
                    RaisePropertyChanged("RegistroID");
                    return;
                }

                // Realm rejects changing the key of a stored Usuario, and the write needs an open
                // write transaction.
                SetStringValueUnique("RegistroID", value);
            }
        }

        /// <summary>
        /// Like LastLogin, this timestamp is copied without checking skipDefaults.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTimeOffset _LastUpdate;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public DateTimeOffset LastUpdate
        {
            get => IsManaged ? GetDateTimeOffsetValue("LastUpdate") : _LastUpdate;
            set
            {
                if (!IsManaged)
                {
                    _LastUpdate = value;
                    RaisePropertyChanged("LastUpdate");
                    return;
                }

                SetDateTimeOffsetValue("LastUpdate", value);
            }
        }

        /// <summary>
        /// A false value is skipped under skipDefaults.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Boolean _Deleted;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public Boolean Deleted
        {
            get => IsManaged ? GetBooleanValue("Deleted") : _Deleted;
            set
            {
                if (!IsManaged)
                {
                    _Deleted = value;
                    RaisePropertyChanged("Deleted");
                    return;
                }

                SetBooleanValue("Deleted", value);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Empresa;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Empresa
        {
            get => IsManaged ? GetStringValue("Empresa") : _Empresa;
            set
            {
                if (!IsManaged)
                {
                    _Empresa = value;
                    RaisePropertyChanged("Empresa");
                    return;
                }

                SetStringValue("Empresa", value);
            }
        }

        /// <summary>
        /// Cuenta is written with the plain string setter, so this code enforces no uniqueness on
        /// it. A null value is skipped when skipDefaults is true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Cuenta;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Cuenta
        {
            get => IsManaged ? GetStringValue("Cuenta") : _Cuenta;
            set
            {
                if (!IsManaged)
                {
                    _Cuenta = value;
                    RaisePropertyChanged("Cuenta");
                    return;
                }

                SetStringValue("Cuenta", value);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Nombre;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string Nombre
        {
            get => IsManaged ? GetStringValue("Nombre") : _Nombre;
            set
            {
                if (!IsManaged)
                {
                    _Nombre = value;
                    RaisePropertyChanged("Nombre");
                    return;
                }

                SetStringValue("Nombre", value);
            }
        }

        /// <summary>
        /// FotoPerfil is only a stored string here; a null value is skipped under skipDefaults.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _FotoPerfil;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public string FotoPerfil
        {
            get => IsManaged ? GetStringValue("FotoPerfil") : _FotoPerfil;
            set
            {
                if (!IsManaged)
                {
                    _FotoPerfil = value;
                    RaisePropertyChanged("FotoPerfil");
                    return;
                }

                SetStringValue("FotoPerfil", value);
            }
        }

        /// <summary>
        /// LastLogin is written by CopyToRealm whatever skipDefaults says, so an unset value is
        /// stored as default(DateTimeOffset).
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTimeOffset _LastLogin;
        [global::Realms.Preserve()]
        [global::Realms.WovenProperty]
        public DateTimeOffset LastLogin
        {
            get => IsManaged ? GetDateTimeOffsetValue("LastLogin") : _LastLogin;
            set
            {
                if (!IsManaged)
                {
                    _LastLogin = value;
                    RaisePropertyChanged("LastLogin");
                    return;
                }

                // This managed write raises no PropertyChanged in this code.
                SetDateTimeOffsetValue("LastLogin", value);
            }
        }

        #endregion

        /// <summary>
        /// CreateInstance builds an unmanaged Usuario through this parameterless constructor.
        /// </summary>
        [global::Realms.Preserve()]
        public Usuario() : base()
        {
        }

        /// <summary>
        /// This is Usuario's stateless helper, linked through the Woven attribute on the class.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            /// <summary>
            /// Create an instance of this class, unmanaged.
            /// </summary>
            /// <returns>An instance of the Usuario class.</returns>
            public RealmObject CreateInstance()
            {
                // The new Usuario is unmanaged and keeps its values in the backing fields.
                return new Usuario();
            }

            /// <summary>
            /// Copy the unmanaged values of an instance into its managed properties.
            /// </summary>
            /// <param name="instance">The object whose values are copied.</param>
            /// <param name="update">Indicates whether this is an update of an existing object.</param>
            /// <param name="skipDefaults">Whether the copy operation should skip properties that have default values.</param>
            [global::Realms.Preserve()]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast throws InvalidCastException for any type other than Usuario.
                var obj = (Usuario)instance;
                // The instance is managed here, so each assignment copies its backing field into
                // storage. RegistroID is not copied, and LastUpdate is always written.
                obj.LastUpdate = obj._LastUpdate;
                // With skipDefaults true, false and null values are skipped. For example, _Nombre
                // null with _Cuenta "x" writes only Cuenta.
                if(!skipDefaults || obj._Deleted != default(Boolean)) obj.Deleted = obj._Deleted;
                if(!skipDefaults || obj._Empresa != default(string)) obj.Empresa = obj._Empresa;
                if(!skipDefaults || obj._Cuenta != default(string)) obj.Cuenta = obj._Cuenta;
                if(!skipDefaults || obj._Nombre != default(string)) obj.Nombre = obj._Nombre;
                if(!skipDefaults || obj._FotoPerfil != default(string)) obj.FotoPerfil = obj._FotoPerfil;
                // LastLogin is written last and without checking skipDefaults, like LastUpdate.
                obj.LastLogin = obj._LastLogin;
            }

            /// <summary>
            /// Retrieve the primary key value of an instance.
            /// </summary>
            /// <param name="instance">The object to retrieve the primary key from.</param>
            /// <param name="value">The primary key value if exists, null otherwise.</param>
            /// <returns>True if the object's schema contains a primary key, false otherwise.</returns>
            [global::Realms.Preserve()]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // The cast throws for a non-Usuario instance.
                var obj = (Usuario)instance;
                // The key is read through the getter; on an unmanaged object, a null _RegistroID
                // is passed on as null.
                value = obj.RegistroID;
                // Returns true unconditionally, because Usuario always declares RegistroID as its
                // primary key.
                return true;
            }

            /// <summary>
            /// The helper holds no state; Preserve keeps this constructor from being stripped.
            /// </summary>
            [global::Realms.Preserve()]
            public RealmHelper()
            {
            }
        }
    }
}

#pragma warning restore 8019
#pragma warning restore 8600
#pragma warning restore 8602
#pragma warning restore 8603
#pragma warning restore 8618
