// Stand-in for the courier's web service (not the real one): the JSON shapes it reads and answers.
// Class and property names mirror the app's DTOs in src/Models (Newtonsoft's default PascalCase),
// so the app deserializes these answers as it would the real service's. Request models read dates
// as strings (see BackendApp.RequestSettings) so that no offset is applied to them.

namespace Backend
{
    // ------------------------------------------------------------------ catalog records (GET)

    public class BaseDTO
    {
        public string RegistroID { get; set; }
        public DateTimeOffset LastUpdate { get; set; }
        public bool Deleted { get; set; }
    }

    /// <summary>EmpresaDTO plus the three fields the app's Empresa model also reads.</summary>
    public class EmpresaRecord : BaseDTO
    {
        public string Nombre { get; set; }
        public string Dominio { get; set; }
        public string Mision { get; set; }
        public string Vision { get; set; }
        public string CorreoServicio { get; set; }
        public string CorreoVentas { get; set; }
        public string PaginaWeb { get; set; }
        public string TelefonoOficina { get; set; }
        public string TelefonoVentas { get; set; }
        public string Twitter { get; set; }
        public string Facebook { get; set; }
        public string Instagram { get; set; }
        public string LogoId { get; set; }
        public string UrlServidor { get; set; }
        public string WebServiceURL { get; set; }
        public string TokenID { get; set; }
        public string RegisterURL { get; set; }
        public int MinDistanceToNotify { get; set; }
        public int Erp { get; set; }
        public bool HasPointsModule { get; set; }
        public bool HasAutobuses { get; set; }
        public bool HasPreguntas { get; set; }
        public bool HasPaymentsModule { get; set; }
        public bool HasNotifyModule { get; set; }
        public bool HasDelivery { get; set; }

        public EmpresaRecord Clone() => (EmpresaRecord)MemberwiseClone();
    }

    public class SucursalDTO : BaseDTO
    {
        public string Empresa { get; set; }
        public string Nombre { get; set; }
        public string Codigo { get; set; }
        public string Direccion { get; set; }
        public string Ciudad { get; set; }
        public string Pais { get; set; }
        public string Horario { get; set; }
        public string TelefonoOficina { get; set; }
        public string TelefonoVentas { get; set; }
        public string Email { get; set; }
        public string ImagenId { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
        public double Orden { get; set; }
    }

    public class BannerDTO : BaseDTO
    {
        public string Empresa { get; set; }
        public string ImagenId { get; set; }
        public string Descripcion { get; set; }
        public string Url { get; set; }
    }

    public class NoticiaDTO : BaseDTO
    {
        public string Empresa { get; set; }
        public DateTimeOffset Fecha { get; set; }
        public string Titulo { get; set; }
        public string Resumen { get; set; }
        public string Contenido { get; set; }
        public string Url { get; set; }
    }

    public class PreguntaDTO : BaseDTO
    {
        public string Empresa { get; set; }
        public string Titulo { get; set; }
        public string Resumen { get; set; }
        public string Url { get; set; }
        public double Orden { get; set; }
    }

    public class ServicioDTO : BaseDTO
    {
        public string Empresa { get; set; }
        public string Titulo { get; set; }
        public string Resumen { get; set; }
        public string Url { get; set; }
        public double Orden { get; set; }
    }

    /// <summary>The fields of the app's Producto (Weaver.Generated.cs); this is what `productos` answers.</summary>
    public class ProductoDTO : BaseDTO
    {
        public string Empresa { get; set; }
        public string Titulo { get; set; }
        public string Codigo { get; set; }
        public double Orden { get; set; }
    }

    /// <summary>A product as kept in data.json: the answered fields plus its tariff (never sent).</summary>
    public class ProductoRecord : ProductoDTO
    {
        public Tarifa Tarifa { get; set; }

        public ProductoDTO ToDto() => new ProductoDTO
        {
            RegistroID = RegistroID, LastUpdate = LastUpdate, Deleted = Deleted,
            Empresa = Empresa, Titulo = Titulo, Codigo = Codigo, Orden = Orden
        };
    }

    /// <summary>
    /// Tariff of one product, used by `calculadora`:
    /// freight = PrecioLibra x ceil(max(Libras, LibraMinima)), less PctDescuento, plus PctImpuesto;
    /// handling = CargoManejo + PctCombustible of the freight, plus PctImpuesto;
    /// customs (only when FOB > FobExento) = FOB x TasaCambio x PctAduana, no tax.
    /// </summary>
    public class Tarifa
    {
        public string MonedaID { get; set; }
        public double PrecioLibra { get; set; }
        public double LibraMinima { get; set; } = 1;
        public double CargoManejo { get; set; }
        public double PctCombustible { get; set; }
        public double PctDescuento { get; set; }
        public double PctImpuesto { get; set; }
        public double PctAduana { get; set; }
        public double FobExento { get; set; } = 200;
        public double TasaCambio { get; set; } = 1;
    }

    // ------------------------------------------------------------------ account records (POST answers)

    public class RecepcionDto
    {
        public string RecepcionID { get; set; }
        public string Fecha { get; set; }
        public string Producto { get; set; }
        public string Suplidor { get; set; }
        public int CantidadPaquetes { get; set; }
        public string Contenido { get; set; }
        public string EnviadoPor { get; set; }
        public string TotalPeso { get; set; }
        public string TotalVolumen { get; set; }
        public string TotalNeto { get; set; }
        public string Estatus { get; set; }
        public bool Retenido { get; set; }
        public bool Disponible { get; set; }
        public List<PaqueteDto> Paquetes { get; set; } = new List<PaqueteDto>();
        public string FotoPaqueteSmallUrl => string.IsNullOrEmpty(FotoPaqueteUrl) ? string.Empty : FotoPaqueteUrl.Replace(".jpg", "_small.jpg");
        public string FotoPaqueteUrl { get; set; }
        public string FotoFacturaUrl { get; set; }
        public DateTime FechaHora { get; set; }
        public int Progreso { get; set; }
        public string NumeroRastreo { get; set; }
    }

    public class PaqueteDto
    {
        public string PaqueteID { get; set; }
        public string RecepcionID { get; set; }
        public string Suplidor { get; set; }
        public string Libras { get; set; }
        public string Mercancia { get; set; }
        public string Rastreo { get; set; }
        public string Status { get; set; }
        public string UrlTracking { get; set; }
        public List<EstatusDto> Historia { get; set; } = new List<EstatusDto>();
    }

    public class EstatusDto
    {
        public string PaqueteID { get; set; }
        public string NombreEstatus { get; set; }
        public string Fecha { get; set; }
        public string Ciudad { get; set; }
        public DateTime FechaHora { get; set; }
    }

    public class LoginResult
    {
        public string SessionId { get; set; }
        public string Nombre { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Sucursal { get; set; }
        public string FotoPerfilUrl { get; set; }
    }

    public class TarifaDTO
    {
        public string CompaniaID { get; set; }
        public string OficinaID { get; set; }
        public string TransaccionID { get; set; }
        public string TransaccionDetalleID { get; set; }
        public string ProductoID { get; set; }
        public string ProductoNombre { get; set; }
        public string AlmacenID { get; set; }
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
        public string FechaEntrega { get; set; }
        public string Comentario { get; set; }
        public string FacturaTexto { get; set; }
        public string AgregadoPor { get; set; }
        public string AgregadoEn { get; set; }
    }

    public class EstadoDto
    {
        public string Documento { get; set; }
        public string Fecha { get; set; }
        public double Balance { get; set; }
        public int DiasVencidos { get; set; }
        public string SoloFecha => string.IsNullOrEmpty(Fecha) || Fecha.Length <= 10 ? Fecha : Fecha.Substring(0, 10);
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
    }

    public class TarjetaRegistradaDto
    {
        public string NumeroTarjeta { get; set; }
        public string Expiracion { get; set; }
        public string TipoTarjeta { get; set; }
        public string Token { get; set; }
        public bool Primaria { get; set; }
    }

    public class UrlResultDto
    {
        public string Url { get; set; }
    }

    // ------------------------------------------------------------------ request bodies

    public class LoginModel
    {
        public string EmpresaId { get; set; }
        public string UserAccount { get; set; }
        public string Password { get; set; }
    }

    /// <summary>EmpresaId + SessionId; the body of recepciones, prealertas, estado, direcciones, tarjetas, urlagregartarjeta.</summary>
    public class RecepcionesModel
    {
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
    }

    public class HistoriaModel : RecepcionesModel
    {
        /// <summary>Read as text ("2026-11-13T00:00:00-04:00"); only the date written there is used.</summary>
        public string Desde { get; set; }
        public string Hasta { get; set; }
    }

    public class CalculadoraModel : RecepcionesModel
    {
        public string Producto { get; set; }
        public double Libras { get; set; }
        public double ValorFOB { get; set; }
    }

    public class PreAlertaModel : RecepcionesModel
    {
        public string Transportista { get; set; }
        public string Tracking { get; set; }
        public double Fob { get; set; }
        public string Contenido { get; set; }
        public string Proveedor { get; set; }
        public string Fecha { get; set; }
        public string FacturaUrl { get; set; }
    }

    public class PostAlertaModel : RecepcionesModel
    {
        public string RecepcionId { get; set; }
        public double Fob { get; set; }
        public string FacturaUrl { get; set; }
    }

    /// <summary>Body of notificarretiro and solicitardomicilio: Paquetes holds RecepcionIDs.</summary>
    public class PaquetesModel : RecepcionesModel
    {
        public string Usuario { get; set; }
        public List<string> Paquetes { get; set; }
    }

    public class UpdateProfileModel
    {
        public string EmpresaId { get; set; }
        public string Cuenta { get; set; }
        public string PhotoUrl { get; set; }
    }

    public class UserModel
    {
        public string Account { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Localidad { get; set; }
        public string PhotoUrl { get; set; }
        public string EmpresaId { get; set; }
        public string SessionId { get; set; }
    }

    public class PagoEnLineaModel : RecepcionesModel
    {
        public string TokenTarjeta { get; set; }
        public string Guias { get; set; }
        public bool Domicilio { get; set; }
        public string DireccionId { get; set; }
        public string Nota { get; set; }
    }
}
