/*
 * Every member is asynchronous. Reads return single DTOs or DTO collections, while the send
 * operations take a request model and return no result. Company-wide data such as banners, news,
 * branches and questions needs no session id, while receptions, history, rates, pre-alerts,
 * status, saved addresses and cards do.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using lanvaNix.Models;

namespace lanvaNix.Services
{
    /// <summary>
    /// Remote counterpart to LanvaNixService. It returns DTOs, and every account-scoped call takes
    /// the session id explicitly.
    /// </summary>
    public interface ISyncService
    {
        Task<EmpresaDTO> GetEmpresaAsync();

        Task<IEnumerable<BannerDTO>> GetBannersAsync();

        Task<IEnumerable<NoticiaDTO>> GetNoticiasAsync();

        Task<IEnumerable<SucursalDTO>> GetSucursalesAsync();

        Task<IEnumerable<PreguntaDTO>> GetPreguntasAsync();

        Task<IEnumerable<RecepcionDto>> GetRecepcionesAsync(string sessionId);

        Task<Dictionary<string, string>> GetJsonDataAsync();

        /// <summary>
        /// Takes the raw account and password rather than a session id and returns a LoginResult.
        /// </summary>
        Task<LoginResult> GetSessionAsync(string cuenta, string clave);

        /// <summary>
        /// The range is given as System.DateTime, not the DateTimeOffset used by
        /// IBaseRealmObject.LastUpdate.
        /// </summary>
        Task<IEnumerable<RecepcionDto>> GetHistoriaAsync(string sessionId, System.DateTime desde, System.DateTime hasta);

        /// <summary>
        /// Returns a rate collection for the given weight in pounds, FOB value and product.
        /// </summary>
        Task<IEnumerable<TarifaDTO>> CalculaTarifa(string sessionId, double libras, double valorFOB, string producto);

        Task<IEnumerable<PreAlertaDto>> GetPrealertasAsync(string sessionId);

        Task<IEnumerable<EstadoDto>> GetEstadoAsync(string sessionId);

        Task<IEnumerable<DireccionRegistradaDto>> GetDireccionesRegistradasAsync(string sessionId);

        Task<IEnumerable<TarjetaRegistradaDto>> GetTarjetasRegistradasAsync(string sessionId);

        Task<UrlResultDto> GetUrlAgregarTarjetaAsync(string sessionId);

        /// <summary>
        /// The payment, profile-photo and send calls pass their data inside a model object instead
        /// of as separate arguments.
        /// </summary>
        Task<UrlResultDto> GetUrlPagoEnLineaAsync(PagoEnLineaModel pagoEnLineaModel);

        Task UpdateProfilePhoto(UpdateProfileModel updateProfileModel);

        Task SendPreAlerta(PreAlertaModel preAlertaModel);
        Task SendPostAlerta(PostAlertaModel postAlertaModel);
        Task NotificarRetiro(NotificarRetiroModel notificarRetiroModel);
        Task SolicitarDomicilio(SolicitarDomicilioModel solicitarDomicilioModel);
        Task RememberPassword(UserModel userModel);

        /// <summary>
        /// Returns a string for the invoice PDF; unlike the other calls, it also takes the local
        /// Empresa entity.
        /// </summary>
        Task<string> GetFacturaPdfASync(Empresa empresa, string sessionId, string numeroFactura);
    }
}
