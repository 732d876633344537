/*
 * Describes one company's profile as an object stored by Realm. It holds contact details, social
 * links, server endpoints, switches for optional modules and a few numeric settings. Realm stores
 * each public auto-property as a field. The Preserve attributes keep the class and its members
 * present when the app is linked.
 */
using System;
using Realms;

namespace lanvaNix.Models
{
    [Preserve(AllMembers = true)]
    public class Empresa : RealmObject, IBaseRealmObject
    {
        /// <summary>
        /// RegistroID is the Realm primary key, so each stored Empresa needs a distinct value. It
        /// has no initializer, so it is null until set.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string RegistroID { get; set; }

        [Preserve]
        public DateTimeOffset LastUpdate { get; set; }

        /// <summary>
        /// Deleted starts false on a new instance, and nothing in this class sets it afterward.
        /// </summary>
        [Preserve]
        public bool Deleted { get; set; } = false;

        [Preserve]
        public string Nombre { get; set; }

        [Preserve]
        public string Dominio { get; set; }

        [Preserve]
        public string Mision { get; set; }

        [Preserve]
        public string Vision { get; set; }

        [Preserve]
        public string CorreoServicio { get; set; }

        [Preserve]
        public string CorreoVentas { get; set; }

        [Preserve]
        public string PaginaWeb { get; set; }

        [Preserve]
        public string TelefonoOficina { get; set; }

        [Preserve]
        public string TelefonoVentas { get; set; }

        [Preserve]
        public string Twitter { get; set; }

        [Preserve]
        public string Facebook { get; set; }

        [Preserve]
        public string Instagram { get; set; }

        [Preserve]
        public string LogoId { get; set; }

        [Preserve]
        public string UrlServidor { get; set; }

        [Preserve]
        public string WebServiceURL { get; set; }

        [Preserve]
        public string RegisterURL { get; set; }

        [Preserve]
        public string TokenID { get; set; }

        [Preserve]
        public bool HasPointsModule { get; set; }

        [Preserve]
        public bool HasAutobuses { get; set; }

        [Preserve]
        public bool HasPreguntas { get; set; }

        [Preserve]
        public bool HasPaymentsModule { get; set; }

        [Preserve]
        public bool HasNotifyModule { get; set; }

        [Preserve]
        public bool HasDelivery { get; set; }

        /// <summary>
        /// MinDistanceToNotify and Erp are plain ints with no range check here, so zero or negative
        /// values are stored as given.
        /// </summary>
        [Preserve]
        public int MinDistanceToNotify { get; set; }

        [Preserve]
        public int Erp { get; set; }

        /// <summary>
        /// Realm needs a parameterless constructor to build the objects it reads, and Preserve
        /// keeps this empty one from being removed.
        /// </summary>
        [Preserve]
        public Empresa()
        {
        }
    }
}
