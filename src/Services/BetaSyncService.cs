/*
 * Wraps the beta web API as an ISyncService for one company whose id is taken from IAppInfo when
 * the service is constructed. Catalog data such as the company, branches, banners, news and
 * questions comes from GET calls that carry that id in the path, either as raw JSON strings or
 * deserialized into DTOs with Newtonsoft.Json. Session-bound operations first need
 * GetSessionAsync. The caller then passes the session id it obtained into the other calls, which
 * POST a JSON model built from the company id and that session id. Every POST turns a non-success
 * status into an HttpRequestException carrying the reason phrase, and the alert senders also treat
 * a non-empty reply body as an error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using lanvaNix.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using lanvaNix.Interfaces;

namespace lanvaNix.Services
{
    /// <summary>
    /// All calls share one HttpClient instance and the company id. The class keeps no other state
    /// between calls, so they can be made in any order once a session id is at hand.
    /// </summary>
    public class BetaSyncService : ISyncService
    {
        /// <summary>
        /// EmpresaId is static, so every instance reads whichever id the most recently constructed
        /// instance assigned.
        /// </summary>
        HttpClient httpClient; static string EmpresaId = string.Empty;

        /// <summary>
        /// Runs once per instance and copies the company id before any request can be built,
        /// because every URL and model below reads it.
        /// </summary>
        public BetaSyncService(Interfaces.IAppInfo appInfo)
        {
            EmpresaId = appInfo.EmpresaID;

            httpClient = new HttpClient();
            // The Accept header is added to the default headers, so it goes out with every GET and
            // POST this client sends.
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Fetches seven endpoints one after another, not in parallel, and keys each raw JSON body
        /// by a singular entity name. For example, the branches reply is stored under "Sucursal".
        /// GetStringAsync throws on a non-success status, so one failing endpoint aborts the whole
        /// call and no partial dictionary is returned.
        /// </summary>
        public async Task<Dictionary<string, string>> GetJsonDataAsync()
        {
            var res = new Dictionary<string, string>();

            var reqUrl = $"https://api-beta.example/api/empresa/{EmpresaId}?code=<empresa-function-key>";
            var json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Empresa", json);

            reqUrl = $"https://api-beta.example/api/sucursales/{EmpresaId}?code=<sucursales-function-key>";
            json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Sucursal", json);

            reqUrl = $"https://api-beta.example/api/banners/{EmpresaId}?code=<banners-function-key>";
            json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Banner", json);

            reqUrl = $"https://api-beta.example/api/noticias/{EmpresaId}?code=<noticias-function-key>";
            json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Noticia", json);

             reqUrl = $"https://api-beta.example/api/preguntas/{EmpresaId}?code=<preguntas-function-key>";
            json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Pregunta", json);

            reqUrl = $"https://api-beta.example/api/servicios/{EmpresaId}?code=<servicios-function-key>";
            json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Servicio", json);

            reqUrl = $"https://api-beta.example/api/productos/{EmpresaId}?code=<productos-function-key>";
            json = await httpClient.GetStringAsync(reqUrl);
            res.Add("Producto", json);

            // The keys are all distinct, so Add never throws for a duplicate and the result always
            // holds exactly seven entries.
            return res;
        }

        /// <summary>
        /// Hits the same endpoint as the "Empresa" entry above but deserializes the body. A JSON
        /// body of null yields a null result rather than an exception.
        /// </summary>
        public async Task<EmpresaDTO> GetEmpresaAsync()
        {
            var reqUrl = $"https://api-beta.example/api/empresa/{EmpresaId}?code=<empresa-function-key>";
            var json = await httpClient.GetStringAsync(reqUrl);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EmpresaDTO>(json);
        }

        /// <summary>
        /// Expects a JSON array. A single object in the reply makes Newtonsoft throw while
        /// deserializing.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<SucursalDTO>> GetSucursalesAsync()
        {
            var reqUrl = $"https://api-beta.example/api/sucursales/{EmpresaId}?code=<sucursales-function-key>";
            var json = await httpClient.GetStringAsync(reqUrl);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<SucursalDTO>>(json);
        }

        public async Task<System.Collections.Generic.IEnumerable<BannerDTO>> GetBannersAsync()
        {
            var reqUrl = $"https://api-beta.example/api/banners/{EmpresaId}?code=<banners-function-key>";
            var json = await httpClient.GetStringAsync(reqUrl);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<BannerDTO>>(json);
        }

        public async Task<System.Collections.Generic.IEnumerable<NoticiaDTO>> GetNoticiasAsync()
        {
            var reqUrl = $"https://api-beta.example/api/noticias/{EmpresaId}?code=<noticias-function-key>";
            var json = await httpClient.GetStringAsync(reqUrl);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<NoticiaDTO>>(json);
        }

        public async Task<System.Collections.Generic.IEnumerable<PreguntaDTO>> GetPreguntasAsync()
        {
            var reqUrl = $"https://api-beta.example/api/preguntas/{EmpresaId}?code=<preguntas-function-key>";
            var json = await httpClient.GetStringAsync(reqUrl);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<PreguntaDTO>>(json);
        }

        /// <summary>
        /// Logs in with account and password scoped to the configured company. The returned
        /// LoginResult is the source of the session id that the session-based methods below take as
        /// a parameter.
        /// </summary>
        public async Task<LoginResult> GetSessionAsync(string cuenta, string clave)
        {
            var reqUrl = "https://api-beta.example/api/session?code=<session-function-key>";
            var loginModel = new LoginModel { EmpresaId = EmpresaId, UserAccount = cuenta, Password = clave };

            // The body is the serialized model as a plain StringContent. The POST itself does not
            // throw on an error status, so the explicit status check that follows is what surfaces
            // failures.
            var content = new StringContent(JsonConvert.SerializeObject(loginModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            // Only the reason phrase reaches the caller, and the response body of a failed call is
            // discarded.
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResult>(json);
        }

        /// <summary>
        /// Uses the same two-field request model as the pre-alert, status, address and card
        /// lookups. Only the endpoint and the DTO type it deserializes into differ.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<RecepcionDto>> GetRecepcionesAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"https://api-beta.example/api/recepciones?code=<recepciones-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<RecepcionDto>>(json);
        }

        /// <summary>
        /// Returns a list of rates for a given weight and declared value. Calling it without a
        /// session is allowed: a null sessionId is sent as an empty string.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<TarifaDTO>> CalculaTarifa(string sessionId, double libras, double valorFOB, string producto)
        {
            var calculadoraModel = new CalculadoraModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId ?? string.Empty,
                Libras = libras,
                ValorFOB = valorFOB
            };

            // A null or empty product leaves Producto at whatever default CalculadoraModel gives
            // it, instead of sending an empty string.
            if(!string.IsNullOrEmpty(producto))
                calculadoraModel.Producto = producto;

            var reqUrl = $"https://api-beta.example/api/calculadora?code=<calculadora-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(calculadoraModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<TarifaDTO>>(json);

        }

        /// <summary>
        /// Sends the date range as DateTime values, serialized by Newtonsoft's default date
        /// handling. The reply is deserialized into the same RecepcionDto shape that
        /// GetRecepcionesAsync returns.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<RecepcionDto>> GetHistoriaAsync(string sessionId, DateTime desde, DateTime hasta)
        {
            var recModel = new HistoriaModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId,
                Desde = desde,
                Hasta = hasta
            };

            var reqUrl = $"https://api-beta.example/api/historia?code=<historia-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<RecepcionDto>>(json);
        }

        /// <summary>
        /// Lists existing pre-alerts for the session by reusing RecepcionesModel as the request
        /// body.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<PreAlertaDto>> GetPrealertasAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"https://api-beta.example/api/prealertas?code=<prealertas-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<PreAlertaDto>>(json);
        }

        /// <summary>
        /// Counts as success only when the status is OK and the body is empty or exactly a JSON
        /// empty string, that is, two quote characters. Any other body, for example a quoted
        /// message, is thrown as a plain Exception, quotes included.
        /// </summary>
        public async Task SendPreAlerta(PreAlertaModel preAlertaModel)
        {
            var reqUrl = $"https://api-beta.example/api/prealerta?code=<prealerta-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(preAlertaModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var msg = await response.Content.ReadAsStringAsync();
            // The literal compared here is the two-character text made of two quote marks, which
            // is what a serialized empty string looks like on the wire.
            if (!string.IsNullOrEmpty(msg) && msg != "\"\"")
                throw new Exception(msg);
        }

        /// <summary>
        /// Follows the same reply rule as SendPreAlerta: an empty body or a bare pair of quotes
        /// means success, and anything else becomes the exception message.
        /// </summary>
        public async Task SendPostAlerta(PostAlertaModel postAlertaModel)
        {
            var reqUrl = $"https://api-beta.example/api/postalerta?code=<postalerta-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(postAlertaModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var msg = await response.Content.ReadAsStringAsync();
            if (!string.IsNullOrEmpty(msg) && msg != "\"\"")
                throw new Exception(msg);
        }

        /// <summary>
        /// Only the status code is checked. Whatever body the server returns is ignored.
        /// </summary>
        public async Task NotificarRetiro(NotificarRetiroModel notificarRetiroModel)
        {
            var reqUrl = $"https://api-beta.example/api/notificarretiro?code=<notificarretiro-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(notificarRetiroModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);
        }

        /// <summary>
        /// The model is serialized whole, so any photo data it holds travels inside the JSON body
        /// of this single POST.
        /// </summary>
        public async Task UpdateProfilePhoto(UpdateProfileModel updateProfileModel)
        {
            var reqUrl = $"https://api-beta.example/api/updateprofilephoto?code=<updateprofilephoto-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(updateProfileModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);
        }

        /// <summary>
        /// The response is expected to be a JSON array of EstadoDto, even though the method name is
        /// singular.
        /// </summary>
        public async Task<IEnumerable<EstadoDto>> GetEstadoAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"https://api-beta.example/api/estado?code=<estado-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<EstadoDto>>(json);
        }

        /// <summary>
        /// Session-scoped lookup of saved addresses that follows the same build, post, check and
        /// deserialize sequence as GetRecepcionesAsync.
        /// </summary>
        public async Task<IEnumerable<DireccionRegistradaDto>> GetDireccionesRegistradasAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"https://api-beta.example/api/direccionesregistradas?code=<direccionesregistradas-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<DireccionRegistradaDto>>(json);
        }

        /// <summary>
        /// Session-scoped lookup of saved cards. It has the same shape as the address lookup, with
        /// only the endpoint and DTO changed.
        /// </summary>
        public async Task<IEnumerable<TarjetaRegistradaDto>> GetTarjetasRegistradasAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"https://api-beta.example/api/tarjetasregistradas?code=<tarjetasregistradas-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<TarjetaRegistradaDto>>(json);
        }

        /// <summary>
        /// Returns a single UrlResultDto object rather than a list, so the server must reply with a
        /// JSON object.
        /// </summary>
        public async Task<UrlResultDto> GetUrlAgregarTarjetaAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"https://api-beta.example/api/urlagregartarjeta?code=<urlagregartarjeta-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UrlResultDto>(json);
        }

        /// <summary>
        /// Unlike the session lookups, the caller builds the whole request model here, so this
        /// method adds neither the company id nor a session id.
        /// </summary>
        public async Task<UrlResultDto> GetUrlPagoEnLineaAsync(PagoEnLineaModel pagoEnLineaModel)
        {
            var reqUrl = $"https://api-beta.example/api/urlpagoenlinea?code=<urlpagoenlinea-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(pagoEnLineaModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);

            var json = await response.Content.ReadAsStringAsync();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UrlResultDto>(json);
        }

        /// <summary>
        /// Fire-and-check request: success means only a 2xx status, and nothing is read back.
        /// </summary>
        public async Task SolicitarDomicilio(SolicitarDomicilioModel solicitarDomicilioModel)
        {
            var reqUrl = $"https://api-beta.example/api/solicitardomicilio?code=<solicitardomicilio-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(solicitarDomicilioModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);
        }

        /// <summary>
        /// Sends the user model as is, with no company id or session added, and reads no reply
        /// body.
        /// </summary>
        public async Task RememberPassword(UserModel userModel)
        {
            var reqUrl = $"https://api-beta.example/api/rememberpassword?code=<rememberpassword-function-key>";

            var content = new StringContent(JsonConvert.SerializeObject(userModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(response.ReasonPhrase);
        }

        /// <summary>
        /// This is the only call that does not go to the beta API host. It targets the company's
        /// own web service and authenticates with the company's TokenID.
        /// </summary>
        public async Task<String> GetFacturaPdfASync(Empresa empresa, string sessionId, string numeroFactura)
        {

            // The session id and invoice number are interpolated as-is without URL encoding, so
            // each must already be valid inside a query string.
            var url = $"{empresa.WebServiceURL}/FacturaPDF?TokenID={empresa.TokenID}&idsesion={sessionId}&NUmero={numeroFactura}";

            // Returns the raw response text without deserializing it. GetStringAsync throws
            // HttpRequestException on a non-success status.
            return await httpClient.GetStringAsync(url);

        }

    }
}
