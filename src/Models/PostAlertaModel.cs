/*
 * Body posted unchanged by SyncService.SendPostAlerta; the caller must set EmpresaId and
 * SessionId.
 */
namespace lanvaNix.Models
{
    public class PostAlertaModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public string RecepcionId { get; set; }
        public double Fob { get; set; }
        public string FacturaUrl { get; set; }
    }
}
