/*
 * Body posted unchanged by SyncService.SolicitarDomicilio; it has the same four fields as
 * NotificarRetiroModel, filled by the caller.
 */
using System.Collections.Generic;

namespace lanvaNix.Models
{
    public class SolicitarDomicilioModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public string Usuario { get; set; }
        public List<string> Paquetes { get; set; }
    }
}
