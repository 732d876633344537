/*
 * Reception record parsed from SyncService's recepciones and historia replies, holding its
 * packages, totals, status flags and photo URLs. The constructor starts Paquetes as an empty list,
 * so it is non-null unless replaced. Totals and Fecha are kept as strings, next to a typed
 * FechaHora.
 */
using System;
using System.Collections.Generic;

namespace lanvaNix.Models
{
    public class RecepcionDto
    {
        public RecepcionDto()
        {
            Paquetes = new List<PaqueteDto>();
        }

        public string RecepcionID { get; set; }
        public string Fecha { get; set; }
        public string Producto { get; set; }
        public string Suplidor { get; set; }
        public int CantidadPaquetes { get; set; }
        public string Contenido { get; set; }
        public string EnviadoPor { get; set; }
        public string TotalPeso { get; set; }
        public string TotalVolumen { get; set; }
        public string TotalNeto { get; set; }
        public string Estatus { get; set; }
        public bool Retenido { get; set; }
        public bool Disponible { get; set; }
        public List<PaqueteDto> Paquetes { get; set; }
        /// <summary>
        /// Derived and read-only: empty when FotoPaqueteUrl is null or empty, otherwise every
        /// ".jpg" in it is replaced, so "a/b.jpg" becomes "a/b_small.jpg".
        /// </summary>
        public string FotoPaqueteSmallUrl => string.IsNullOrEmpty(FotoPaqueteUrl) ? string.Empty : FotoPaqueteUrl.Replace(".jpg", "_small.jpg");
        public string FotoPaqueteUrl { get; set; }
        public string FotoFacturaUrl { get; set; }
        public DateTime FechaHora { get; set; }
        public int Progreso { get; set; }
        public string NumeroRastreo { get; set; }        
    }
}
