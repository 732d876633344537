/*
 * Stores one entry of a package's status history in Realm, linked to its Paquete and Recepcion;
 * Paquete.Historia gathers these entries through a backlink. The Ignored getters are computed and
 * not stored, and they split Fecha into its date, clock and AM/PM parts.
 */
using System;
using Realms;

namespace lanvaNix.Models
{
    public class EstatusPaquete : RealmObject
    {
        [PrimaryKey]
        public string Key { get; set; }

        public Paquete Paquete { get; set; }
        public Recepcion Recepcion { get; set; }

        public string NombreEstatus { get; set; }
        public string Ciudad { get; set; }

        /// <summary>
        /// "yyyy.MM.dd|hh:mm tt" when the server sends a usable FechaHora.
        /// </summary>
        public string Fecha { get; set; }
        public DateTimeOffset FechaHora { get; set; }
        public string SortString { get; set; }

        public double LastUpdate { get; set; }

        [Ignored]
        public string SoloFecha => Parte(0);

        [Ignored]
        public string SoloHora
        {
            get
            {
                var hora = Parte(1);
                // For a time part "03:15 PM", SoloHora gives "03:15" and AmPm gives "PM"; a time
                // without a space comes back whole, with an empty AmPm.
                var espacio = hora.LastIndexOf(' ');
                return espacio < 0 ? hora : hora.Substring(0, espacio);
            }
        }

        [Ignored]
        public string AmPm
        {
            get
            {
                var hora = Parte(1);
                var espacio = hora.LastIndexOf(' ');
                return espacio < 0 ? string.Empty : hora.Substring(espacio + 1);
            }
        }

        private string Parte(int indice)
        {
            // A null Fecha, or one without '|', yields empty parts past the first, so the getters
            // return "" rather than throw.
            var partes = (Fecha ?? string.Empty).Split('|');
            return indice < partes.Length ? partes[indice] : string.Empty;
        }
    }
}
