/*
 * Status entry held in PaqueteDto.Historia; the text Fecha and the typed FechaHora are separate
 * properties set independently.
 */
using System;

namespace lanvaNix.Models
{
    public class EstatusDto
    {
        public EstatusDto()
        { }

        public string PaqueteID { get; set; }
        public string NombreEstatus { get; set; }
        public string Fecha { get; set; }
        public string Ciudad { get; set; }

        public DateTime FechaHora { get; set; }
    }
}
