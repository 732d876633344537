/*
 * Holds one persisted Realm record, keyed by EmpresaID, with a user's login state, profile, sync
 * stamps, package counts, points and module switches. Counts, points and timestamps are stored as
 * strings. The computed properties parse those strings into numbers to answer display questions.
 * They have no stored backing of their own, so DataChanged raises explicit change notifications
 * for several of them.
 */
using System;

using Realms;
using Xamarin.Forms;

namespace lanvaNix.Models
{
    public class SystemInfo : RealmObject
    {
        [PrimaryKey]
        public string EmpresaID { get; set; }

        public string Nombre { get; set; }
        public string MenuImageUrl { get; set; }

        public bool IsLogged { get; set; }
        public string OldUserAccount { get; set; }
        public string UserAccount { get; set; }
        public string UserPassword { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string UserPhone { get; set; }
        public string UserSession { get; set; }
        public string UserSucursal { get; set; }
        public string UserLocalidad { get; set; }
        public string UserPhotoUrl { get; set; }

        public bool IsFetching { get; set; }
        public string LastSync { get; set; }
        public string LastCourierSync { get; set; }

        public string LastCourierSyncString
        {
            get
            {
                // LastCourierSync is read as a DateTime tick count written in decimal. A null,
                // empty, unparsable or zero value shows "Nunca!" instead of a date.
                if ( string.IsNullOrEmpty(LastCourierSync) )
                    return "Nunca!";

                var value = 0L;
                // TryParse leaves value at 0 when parsing fails, so the zero check below also
                // covers a malformed string.
                long.TryParse(LastCourierSync, out value);
                if ( value == 0 )
                    return "Nunca!";

                // The "f" format gives the full date with a short time, in the current culture.
                return new DateTime(value).ToString("f");
            }
        }

        public DateTimeOffset LasCourrierSyncTime { get; set; }
        public string LastRetenidoWarning { get; set; }
        public string Recepciones { get; set; }
        public string Disponibles { get; set; }
        public string Domicilios { get; set; }
        public string Retenidos { get; set; }

        public string Points { get; set; }
        public string PointsToBeat { get; set; }

        public bool HasPointsModule { get; set; }
        public bool HasAutobuses { get; set; }
        public bool HasPreguntas { get; set; }
        public bool HasPaymentsModule { get; set; }
        public bool HasNotifyModule { get; set; }
        public bool HasDelivery { get; set; }

        public int MinDistanceToNotify { get; set; }

        [Ignored]
        public bool HasPaquetes
        {
            get
            {
                // Reports no packages while a fetch is in progress or nobody is logged in,
                // whatever the stored counts say.
                if (IsFetching || !IsLogged)
                    return false;

                var recepciones = 0;
                var disponibles = 0;
                var retenidos = 0;
                // A null or unparsable count becomes 0. For example, Recepciones "2", Disponibles
                // null and Retenidos "x" sum to 2, so the result is true.
                int.TryParse(Recepciones, out recepciones);
                int.TryParse(Disponibles, out disponibles);
                int.TryParse(Retenidos, out retenidos);

                return (recepciones + disponibles + retenidos) > 0;
            }
        }

        [Ignored]
        public bool HasPaquetesSinDelivery
        {
            get
            {
                if (IsFetching || !IsLogged)
                    return false;

                var recepciones = 0;
                var disponibles = 0;
                var retenidos = 0;
                var domicilios = 0;
                int.TryParse(Recepciones, out recepciones);
                int.TryParse(Disponibles, out disponibles);
                int.TryParse(Retenidos, out retenidos);
                int.TryParse(Domicilios, out domicilios);

                // Unlike HasPaquetes, this also counts Domicilios. For the same state, at most one
                // of this and HasPaquetesConDelivery can be true, because they require opposite
                // values of HasDelivery.
                return !HasDelivery && (domicilios + recepciones + disponibles + retenidos) > 0;
            }
        }

        [Ignored]
        public bool HasPaquetesConDelivery
        {
            get
            {
                if (IsFetching || !IsLogged)
                    return false;

                var recepciones = 0;
                var disponibles = 0;
                var retenidos = 0;
                var domicilios = 0;
                int.TryParse(Recepciones, out recepciones);
                int.TryParse(Disponibles, out disponibles);
                int.TryParse(Retenidos, out retenidos);
                int.TryParse(Domicilios, out domicilios);

                return HasDelivery && (domicilios + recepciones + disponibles + retenidos) > 0;
            }
        }

        [Ignored]
        public bool HasPoints
        {
            get
            {
                // Unlike the package checks, this ignores IsLogged and only blocks during a fetch.
                if (IsFetching)
                    return false;
                var points = 0.0;
                // Points is parsed as a double, so fractional values such as "0.5" count as having
                // points, while "0" or an unparsable value gives false.
                double.TryParse(Points, out points);

                return points > 0;
            }
        }

        /// <summary>
        /// Shows the literal label "Carnet" until an account number is stored.
        /// </summary>
        public string UserCarnet => string.IsNullOrEmpty(UserAccount) ? "Carnet" : UserAccount;

        [Ignored]
        public bool HasInfoToShow => HasPoints || HasPaquetes;

        /// <summary>
        /// Call this after changing the stored counts, points or account, so bindings to these
        /// derived values refresh.
        /// </summary>
        public void DataChanged()
        {
            RaisePropertyChanged(nameof(HasPaquetes));
            RaisePropertyChanged(nameof(HasPoints));
            RaisePropertyChanged(nameof(HasInfoToShow));
            RaisePropertyChanged(nameof(UserCarnet));
        }

        [Ignored]
        public double PuntosHabiles
        {
            get
            {
                // Uses the same parse as HasPoints but still returns the value during a fetch. An
                // unparsable or null Points gives 0.
                var value = 0.0;
                double.TryParse(Points, out value);
                return value;
            }
        }

        [Ignored]
        public bool IsNotLogged => !IsLogged;
    }
}
