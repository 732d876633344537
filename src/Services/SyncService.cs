/*
 * Wraps a company backend's HTTP endpoints as async methods. Company-wide data is fetched with GET
 * requests keyed by the company id, and user operations are sent as JSON POST bodies carrying that
 * id and a session id. The company id lives in a static field set by the constructor, so every
 * instance shares it and the most recently constructed instance decides its value. Each URL is
 * built from Helpers.Settings.BackendUrl plus a route and a code query parameter, except the
 * invoice call, which targets the company's own web service URL. Failures surface as exceptions;
 * no method retries or catches.
 */
using lanvaNix.Interfaces;
using lanvaNix.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace lanvaNix.Services
{
    public class SyncService : ISyncService
    {
        /// <summary>
        /// Created per instance in the constructor and reused by every request that instance makes.
        /// </summary>
        HttpClient httpClient; 
        /// <summary>
        /// Static, so assigning it in any constructor changes the id used by all existing
        /// instances; it stays empty until the first instance is built.
        /// </summary>
        private static string EmpresaId = string.Empty;
        public SyncService(IAppInfo appInfo)
        {
            EmpresaId = appInfo.EmpresaID;

            httpClient = new HttpClient();
            // Applies to every request this client sends, GET and POST alike; the POST bodies
            // themselves keep StringContent's default text content type.
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Fetches seven company-wide datasets one after another and returns their raw JSON strings
        /// unparsed, keyed Empresa, Sucursal, Banner, Noticia, Pregunta, Servicio and Producto.
        /// Each request is awaited before the next starts, so callers get either all seven entries
        /// or an exception; the partly built dictionary is never returned.
        /// </summary>
        public async Task<Dictionary<string,string>> GetJsonDataAsync()
        {
            var result = new Dictionary<string, string>();

            var reqUrl = $"{Helpers.Settings.BackendUrl}/empresa/{EmpresaId}?code=EMPRESA_FUNCTION_KEY";
            // GetStringAsync throws HttpRequestException for a non-success status, and that
            // exception aborts the rest of the sequence.
            var json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Empresa", json);

            reqUrl = $"{Helpers.Settings.BackendUrl}/sucursales/{EmpresaId}?code=SUCURSALES_FUNCTION_KEY";
            json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Sucursal", json);

            reqUrl = $"{Helpers.Settings.BackendUrl}/banners/{EmpresaId}?code=BANNERS_FUNCTION_KEY";
            json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Banner", json);

            reqUrl = $"{Helpers.Settings.BackendUrl}/noticias/{EmpresaId}?code=NOTICIAS_FUNCTION_KEY";
            json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Noticia", json);

            reqUrl = $"{Helpers.Settings.BackendUrl}/preguntas/{EmpresaId}?code=PREGUNTAS_FUNCTION_KEY";
            json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Pregunta", json);

            reqUrl = $"{Helpers.Settings.BackendUrl}/servicios/{EmpresaId}?code=SERVICIOS_FUNCTION_KEY";
            json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Servicio", json);

            reqUrl = $"{Helpers.Settings.BackendUrl}/productos/{EmpresaId}?code=PRODUCTOS_FUNCTION_KEY";
            json = await httpClient.GetStringAsync(reqUrl);
            result.Add("Producto", json);

            return result;
        }

        /// <summary>
        /// Same request as the Empresa entry of GetJsonDataAsync, but deserialized into EmpresaDTO;
        /// a JSON null body yields null.
        /// </summary>
        public async Task<EmpresaDTO> GetEmpresaAsync()
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/empresa/{EmpresaId}?code=EMPRESA_FUNCTION_KEY";

            string json = await httpClient.GetStringAsync(reqUrl);

            return JsonConvert.DeserializeObject<EmpresaDTO>(json);
        }

        /// <summary>
        /// Same GET pattern as GetEmpresaAsync, parsed into SucursalDTO items; a non-success status
        /// throws before any parsing.
        /// </summary>
        public async Task<IEnumerable<SucursalDTO>> GetSucursalesAsync()
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/sucursales/{EmpresaId}?code=SUCURSALES_FUNCTION_KEY";

            string json = await httpClient.GetStringAsync(reqUrl);

            return JsonConvert.DeserializeObject<IEnumerable<SucursalDTO>>(json);
        }

        /// <summary>
        /// Same GET pattern, parsed into BannerDTO items.
        /// </summary>
        public async Task<IEnumerable<BannerDTO>> GetBannersAsync()
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/banners/{EmpresaId}?code=BANNERS_FUNCTION_KEY";

            string json = await httpClient.GetStringAsync(reqUrl);

            return JsonConvert.DeserializeObject<IEnumerable<BannerDTO>>(json);
        }

        /// <summary>
        /// Same GET pattern, parsed into NoticiaDTO items.
        /// </summary>
        public async Task<IEnumerable<NoticiaDTO>> GetNoticiasAsync()
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/noticias/{EmpresaId}?code=NOTICIAS_FUNCTION_KEY";

            string json = await httpClient.GetStringAsync(reqUrl);

            return JsonConvert.DeserializeObject<IEnumerable<NoticiaDTO>>(json);
        }

        /// <summary>
        /// Same GET pattern, parsed into PreguntaDTO items.
        /// </summary>
        public async Task<IEnumerable<PreguntaDTO>> GetPreguntasAsync()
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/preguntas/{EmpresaId}?code=PREGUNTAS_FUNCTION_KEY";

            string json = await httpClient.GetStringAsync(reqUrl);

            return JsonConvert.DeserializeObject<IEnumerable<PreguntaDTO>>(json);
        }

        /// <summary>
        /// Posts the account and password together with the static company id; on a 2xx reply the
        /// body is parsed as LoginResult, which carries the SessionId string.
        /// </summary>
        public async Task<LoginResult> GetSessionAsync(string cuenta, string clave)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/session?code=SESSION_FUNCTION_KEY";

            var loginModel = new LoginModel
            {
                EmpresaId = EmpresaId,
                UserAccount = cuenta,
                Password = clave
            };

            var content = new StringContent(JsonConvert.SerializeObject(loginModel));

            var response = await httpClient.PostAsync(reqUrl, content);

            // A non-success status becomes an HttpRequestException whose message is only the
            // reason phrase; the response body is not read. The POST methods below use this same
            // check.
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<LoginResult>(json);
        }

        /// <summary>
        /// Sends EmpresaId and sessionId as a RecepcionesModel body and parses the reply as
        /// RecepcionDto items. A null sessionId goes out as JSON null, whereas CalculaTarifa
        /// substitutes an empty string.
        /// </summary>
        public async Task<IEnumerable<RecepcionDto>> GetRecepcionesAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/recepciones?code=RECEPCIONES_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<RecepcionDto>>(json);
        }

        /// <summary>
        /// Posts weight, FOB value and an optional product and parses the reply as TarifaDTO items;
        /// a null sessionId is replaced by an empty string before sending.
        /// </summary>
        public async Task<IEnumerable<TarifaDTO>> CalculaTarifa(string sessionId, double libras, double valorFOB, string producto)
        {
            var calculadoraModel = new CalculadoraModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId ?? string.Empty,
                Libras = libras,
                ValorFOB = valorFOB
            };

            // Producto is set only for a non-empty product, so null and "" both go out as JSON
            // null; for example producto "" with libras 5 and valorFOB 100 serializes with
            // Producto null and the two numbers as given.
            if (!string.IsNullOrEmpty(producto))
            {
                calculadoraModel.Producto = producto;
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/calculadora?code=CALCULADORA_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(calculadoraModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<TarifaDTO>>(json);
        }

        /// <summary>
        /// Posts the desde and hasta range without checking its order and parses the reply as
        /// RecepcionDto items, like GetRecepcionesAsync. Newtonsoft writes both dates in ISO 8601
        /// form, adding an offset or Z only when their Kind is Local or Utc.
        /// </summary>
        public async Task<IEnumerable<RecepcionDto>> GetHistoriaAsync(string sessionId, DateTime desde, DateTime hasta)
        {
            var recModel = new HistoriaModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId,
                Desde = desde,
                Hasta = hasta
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/historia?code=HISTORIA_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<RecepcionDto>>(json);
        }

        /// <summary>
        /// Same request shape as GetRecepcionesAsync, posted to the prealertas route and parsed
        /// into PreAlertaDto items.
        /// </summary>
        public async Task<IEnumerable<PreAlertaDto>> GetPrealertasAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/prealertas?code=PREALERTAS_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<PreAlertaDto>>(json);
        }

        /// <summary>
        /// Posts the caller's model unchanged, so EmpresaId and SessionId must already be set on
        /// it; this method does not fill them in.
        /// </summary>
        public async Task SendPreAlerta(PreAlertaModel preAlertaModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/prealerta?code=PREALERTA_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(preAlertaModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }
            // A 2xx reply still counts as failure if its body carries text: only an empty body or
            // the two-character JSON empty string "" is accepted. Any other body is thrown as a
            // plain Exception whose message is the raw body, quotes included.
            var msg = await response.Content.ReadAsStringAsync();
            if (!string.IsNullOrEmpty(msg) && msg != "\"\"")
            {
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Same contract as SendPreAlerta: caller-filled model, status check, then any non-empty
        /// body other than "" is thrown as an Exception.
        /// </summary>
        public async Task SendPostAlerta(PostAlertaModel postAlertaModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/postalerta?code=POSTALERTA_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(postAlertaModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var msg = await response.Content.ReadAsStringAsync();
            if (!string.IsNullOrEmpty(msg) && msg != "\"\"")
            {
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Only the status code decides success; the response body is never read, so any message
        /// returned with a 2xx status is ignored. The model goes out as given, and its Paquetes
        /// list serializes as null when unset.
        /// </summary>
        public async Task NotificarRetiro(NotificarRetiroModel notificarRetiroModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/notificarretiro?code=NOTIFICARRETIRO_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(notificarRetiroModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }
        }

        /// <summary>
        /// Status-only, like NotificarRetiro; the model has no SessionId, so only EmpresaId, Cuenta
        /// and PhotoUrl are sent.
        /// </summary>
        public async Task UpdateProfilePhoto(UpdateProfileModel updateProfileModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/updateprofilephoto?code=UPDATEPROFILEPHOTO_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(updateProfileModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }
        }

        /// <summary>
        /// Reuses RecepcionesModel as a company-plus-session body; the next three methods post the
        /// same body shape to their own routes.
        /// </summary>
        public async Task<IEnumerable<EstadoDto>> GetEstadoAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/estado?code=ESTADO_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<EstadoDto>>(json);
        }

        /// <summary>
        /// Same body and error handling as GetEstadoAsync, parsed into DireccionRegistradaDto
        /// items.
        /// </summary>
        public async Task<IEnumerable<DireccionRegistradaDto>> GetDireccionesRegistradasAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/direccionesregistradas?code=DIRECCIONESREGISTRADAS_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<DireccionRegistradaDto>>(json);
        }

        /// <summary>
        /// Same body and error handling as GetEstadoAsync, parsed into TarjetaRegistradaDto items.
        /// </summary>
        public async Task<IEnumerable<TarjetaRegistradaDto>> GetTarjetasRegistradasAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/tarjetasregistradas?code=TARJETASREGISTRADAS_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<IEnumerable<TarjetaRegistradaDto>>(json);
        }

        /// <summary>
        /// Returns a single UrlResultDto rather than a list, parsed from the urlagregartarjeta
        /// reply.
        /// </summary>
        public async Task<UrlResultDto> GetUrlAgregarTarjetaAsync(string sessionId)
        {
            var recModel = new RecepcionesModel
            {
                EmpresaId = EmpresaId,
                SessionId = sessionId
            };

            var reqUrl = $"{Helpers.Settings.BackendUrl}/urlagregartarjeta?code=URLAGREGARTARJETA_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(recModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<UrlResultDto>(json);
        }

        /// <summary>
        /// Unlike the session methods above, takes a PagoEnLineaModel built by the caller, so the
        /// caller must set EmpresaId and SessionId; Domicilio is false unless the caller sets it.
        /// </summary>
        public async Task<UrlResultDto> GetUrlPagoEnLineaAsync(PagoEnLineaModel pagoEnLineaModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/urlpagoenlinea?code=URLPAGOENLINEA_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(pagoEnLineaModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<UrlResultDto>(json);
        }

        /// <summary>
        /// Status-only POST of the caller's model, like NotificarRetiro.
        /// </summary>
        public async Task SolicitarDomicilio(SolicitarDomicilioModel solicitarDomicilioModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/solicitardomicilio?code=SOLICITARDOMICILIO_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(solicitarDomicilioModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }
        }

        /// <summary>
        /// Posts the whole UserModel as given, with unset fields serialized as null; the status
        /// alone decides success.
        /// </summary>
        public async Task RememberPassword(UserModel userModel)
        {
            var reqUrl = $"{Helpers.Settings.BackendUrl}/rememberpassword?code=REMEMBERPASSWORD_FUNCTION_KEY";
            var content = new StringContent(JsonConvert.SerializeObject(userModel));
            var response = await httpClient.PostAsync(reqUrl, content);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }
        }
        
        /// <summary>
        /// Fetches from the company's own WebServiceURL rather than BackendUrl, passing its TokenID
        /// in the query string. The reply is returned as the raw string, not parsed, and a
        /// non-success status throws from GetStringAsync.
        /// </summary>
        public async Task<string> GetFacturaPdfASync(Empresa empresa, string sessionId, string numeroFactura)
        {
            // Values are interpolated without URL encoding and reach the query exactly as passed,
            // so callers pass values that need no escaping.
            var url = $"{empresa.WebServiceURL}/FacturaPDF?TokenID={empresa.TokenID}&idsesion={sessionId}&NUmero={numeroFactura}";

            return await httpClient.GetStringAsync(url);
        }
    }
}
