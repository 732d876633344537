/*
 * Request body that SyncService.CalculaTarifa serializes; Producto stays null unless a non-empty
 * product is passed.
 */
namespace lanvaNix.Models
{
    public class CalculadoraModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
        public string Producto { get; set; }
        public double Libras { get; set; }
        public double ValorFOB { get; set; }
    }
}
