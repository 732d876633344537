/*
 * Body for SyncService.GetUrlPagoEnLineaAsync, posted as the caller built it; Domicilio defaults
 * to false, and Guias is one string.
 */
namespace lanvaNix.Models
{
    public class PagoEnLineaModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public string TokenTarjeta { get; set; }
        public string Guias { get; set; }
        public bool Domicilio { get; set; } = false;
        public string DireccionId { get; set; }
        public string Nota { get; set; }
    }
}
