/*
 * Local data-service contract: synchronous getters return Realm collections of stored entities,
 * while the sync, login, rate, history, pre-alert and status calls are asynchronous. These calls
 * take no session id, unlike their counterparts in ISyncService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Realms;
using lanvaNix.Models;

namespace lanvaNix.Services
{
    public interface LanvaNixService
    {
        Empresa GetEmpresa();
        IRealmCollection<Banner> GetBanners();
        IRealmCollection<Noticia> GetNoticias();
        IRealmCollection<Sucursal> GetSucursales();
        IRealmCollection<Pregunta> GetPreguntas();
        IRealmCollection<Servicio> GetServicios();
        IRealmCollection<Producto> GetProductos();
        IRealmCollection<Recepcion> GetRecepciones();
        IRealmCollection<Recepcion> GetDisponibles();
        IRealmCollection<Recepcion> GetDomicilios();
        IRealmCollection<Recepcion> GetRetenidos();
        /// <summary>
        /// forceRefresh defaults to false, so callers that omit it get a non-forced sync.
        /// </summary>
        Task SyncDataAsync(bool forceRefresh = false);
        Task<LoginResult> LoginAsync(string cuenta, string clave);
        /// <summary>
        /// This is the same rate query as ISyncService.CalculaTarifa without the session id
        /// argument.
        /// </summary>
        Task<IEnumerable<TarifaDTO>> CalculaTarifa(double libras, double valorFOB, string producto);
        Task<IEnumerable<RecepcionDto>> GetHistoria(System.DateTime desde, System.DateTime hasta);
        Task<IEnumerable<PreAlertaDto>> GetPrealertas();

        Task<IEnumerable<EstadoDto>> GetEstado();
        Task UpdateUserProfilePhoto(string photoUrl);
        /// <summary>
        /// SetLoggedIn takes the credentials together with a LoginResult, so callers already
        /// holding a LoginResult, such as one returned by LoginAsync, can pass it in rather than
        /// logging in again.
        /// </summary>
        void SetLoggedIn(string cuenta, string clave, LoginResult result);
        void LogOut();
        void ForceRefresh();
        void SetProfilePicture(string profileUrl);
        SystemInfo SysInfo { get; }
    }
}
