/*
 * Request body for SyncService.GetHistoriaAsync: company and session ids plus the Desde to Hasta
 * range.
 */
using System;

namespace lanvaNix.Models
{
    public class HistoriaModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public DateTime Desde { get; set; }
        public DateTime Hasta { get; set; }
    }
}
