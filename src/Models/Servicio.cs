/*
 * Realm record of one company service entry, keyed by RegistroID, with a double Orden; HasUrl is
 * computed and not stored.
 */
using System;
using Realms;

namespace lanvaNix.Models
{
    public class Servicio : RealmObject, IBaseRealmObject
    {
        [PrimaryKey]
        public string RegistroID { get; set; }
        public DateTimeOffset LastUpdate { get; set; }
        public bool Deleted { get; set; }

        public string Empresa { get; set; }
        public string Titulo { get; set; }
        public string Resumen { get; set; }
        public string Url { get; set; }
        public double Orden { get; set; }

        [Ignored]
        public bool HasUrl => !string.IsNullOrEmpty(Url);
    }
}
