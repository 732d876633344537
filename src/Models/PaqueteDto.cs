/*
 * Package object nested in RecepcionDto.Paquetes; the constructor gives Historia an empty list, so
 * it is non-null unless a JSON null or a setter replaces it.
 */
using System.Collections.Generic;

namespace lanvaNix.Models
{
    public class PaqueteDto
    {
        public PaqueteDto()
        {
            Historia = new List<EstatusDto>();
        }

        public string PaqueteID { get; set; }
        public string RecepcionID { get; set; }
        public string Suplidor { get; set; }
        public string Libras { get; set; }
        public string Mercancia { get; set; }
        public string Rastreo { get; set; }
        public string Status { get; set; }
        public string UrlTracking { get; set; }
        public List<EstatusDto> Historia { get; set; }

    }
}
