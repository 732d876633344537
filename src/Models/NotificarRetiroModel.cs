/*
 * Body posted unchanged by SyncService.NotificarRetiro; the caller fills every field, including
 * the Paquetes list.
 */
using System.Collections.Generic;

namespace lanvaNix.Models
{
    public class NotificarRetiroModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public string Usuario { get; set; }
        public List<string> Paquetes { get; set; }
    }
}
