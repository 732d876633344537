/*
 * Realm record of one package of a reception, with its supplier, weight, goods, tracking and
 * status texts. Historia is not stored: Realm fills it with every EstatusPaquete whose Paquete
 * points here, which is why it has no setter.
 */
using System.Linq;
using Realms;

namespace lanvaNix.Models
{
    public class Paquete : RealmObject
    {
        /// <summary>
        /// RecepcionID and the package's own id, e.g. "R-100-1".
        /// </summary>
        [PrimaryKey]
        public string PaqueteID { get; set; }

        public Recepcion Recepcion { get; set; }

        public string Suplidor { get; set; }
        public string Libras { get; set; }
        public string Mercancia { get; set; }
        public string Rastreo { get; set; }
        public string Status { get; set; }
        public string UrlTracking { get; set; }

        public double LastUpdate { get; set; }

        [Backlink(nameof(EstatusPaquete.Paquete))]
        public IQueryable<EstatusPaquete> Historia { get; }
    }
}
