/*
 * Plain data objects for web service payloads: a rate or transaction line, a pre-alert with
 * tracking and invoice fields, a document balance with days overdue, a saved address, a saved card
 * and a single URL. Unlike the other DTOs, these extend no base class. EstadoDto is the only one
 * that computes a value.
 */
namespace lanvaNix.Models
{
    public class TarifaDTO
    {
        public TarifaDTO()
        {
        }

        public string CompaniaID { get; set; }
        public string OficinaID { get; set; }
        public string TransaccionID { get; set; }
        public string TransaccionDetalleID { get; set; }
        public string ProductoID { get; set; }
        public string ProductoNombre { get; set; }
        public string AlmacenID { get; set; }
        /// <summary>
        /// Cantidad, Precio, Bruto and the discount and tax figures are separate doubles, and
        /// nothing here checks that they agree with one another.
        /// </summary>
        public double Cantidad { get; set; }
        public string UnidadID { get; set; }
        public double Piezas { get; set; }
        public double Precio { get; set; }
        public double Bruto { get; set; }
        public double PctDesc { get; set; }
        public double Descuento { get; set; }
        public double PctImp { get; set; }
        public double Impuesto { get; set; }
        public double Neto { get; set; }
        public string MonedaID { get; set; }
        public string Comentario { get; set; }
    }
    public class PreAlertaDto
    {
        public string TransportistaID { get; set; }
        public string EnviaNombre { get; set; }
        public string Tracking { get; set; }
        public string Contenido { get; set; }
        public double FOB { get; set; }
        public string FacturaUrl { get; set; }
        /// <summary>
        /// FechaEntrega and AgregadoEn are strings rather than dates, so they keep whatever format
        /// the sender supplies.
        /// </summary>
        public string FechaEntrega { get; set; }
        public string Comentario { get; set; }
        public string FacturaTexto { get; set; }
        public string AgregadoPor { get; set; }
        public string AgregadoEn { get; set; }
        public PreAlertaDto()
        {
        }
    }
    public class EstadoDto
    {
        public string Documento { get; set; }
        public string Fecha { get; set; }
        public double Balance { get; set; }
        public int DiasVencidos { get; set; }
        /// <summary>
        /// SoloFecha keeps the first 10 characters of Fecha. Null or empty comes back unchanged, a
        /// value of 10 characters or fewer is returned whole, and a 19-character value yields only
        /// its first 10. It does no parsing, so the result is a date only when the date comes first
        /// in the text.
        /// </summary>
        public string SoloFecha => string.IsNullOrEmpty(Fecha) || Fecha.Length <= 10 ? Fecha : Fecha.Substring(0, 10);

        public EstadoDto()
        {
        }
    }
    public class DireccionRegistradaDto
    {
        public string CompaniaId { get; set; }
        public string ClienteId { get; set; }
        public string Direccion { get; set; }
        public long Id { get; set; }
        public string Nota { get; set; }
        public bool Principal { get; set; }
        public string Pais { get; set; }
        public string Ciudad { get; set; }
        public string Provincia { get; set; }
        public string Sector { get; set; }
        public DireccionRegistradaDto()
        {
        }
    }
    public class TarjetaRegistradaDto
    {
        public string NumeroTarjeta { get; set; }
        public string Expiracion { get; set; }
        public string TipoTarjeta { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Nothing here limits how many cards have Primaria set, so more than one entry may carry
        /// true.
        /// </summary>
        public bool Primaria { get; set; }

        public TarjetaRegistradaDto()
        {
        }
    }
    public class UrlResultDto
    {
        public string Url { get; set; }
        public UrlResultDto()
        {
        }
    }
}
