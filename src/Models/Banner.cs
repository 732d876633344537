using System;
using Realms;

namespace lanvaNix.Models
{
    public class Banner : RealmObject, IBaseRealmObject
    {
        [PrimaryKey]
        public string RegistroID { get; set; }
        public DateTimeOffset LastUpdate { get; set; }
        public bool Deleted { get; set; }

        public string Empresa { get; set; }
        public string ImagenId { get; set; }
        public string Descripcion { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// Set by the sync in the order the server lists the banners (reversed).
        /// </summary>
        public int Orden { get; set; }
    }
}
