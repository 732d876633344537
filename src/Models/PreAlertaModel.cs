/*
 * Body that SyncService.SendPreAlerta posts unchanged; the caller sets all fields, and Fecha goes
 * out as a plain string in whatever format the caller writes.
 */
namespace lanvaNix.Models
{
    public class PreAlertaModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public string Transportista { get; set; }
        public string Tracking { get; set; }
        public double Fob { get; set; }
        public string Contenido { get; set; }
        public string Proveedor { get; set; }
        public string Fecha { get; set; }
        public string FacturaUrl { get; set; }

    }
}
