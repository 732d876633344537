/*
 * Company-plus-session body reused by several SyncService POST requests.
 */
namespace lanvaNix.Models
{
    public class RecepcionesModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
    }
}
