// Stand-in for the courier's web service (not the real one): builds the web app and its endpoints.
//
// Public API for tests:
//   var app = BackendApp.Create(new[] { "--urls", "http://127.0.0.1:0", "--data", path });
//   await app.StartAsync();                     // app.Urls then holds the bound address (real port)
//   BackendStore store = BackendApp.Store(app); // same as app.Services.GetRequiredService<BackendStore>()
//   ... store.Sessions, store.RememberPasswordRequests, store.PickupNotices, store.FindUser(empresaId, cuenta)
//   await app.StopAsync();
//
// Routes: everything the app's SyncService calls is under /api (?code= keys are ignored); the
// invoice text that GetFacturaPdfASync fetches is GET /ws/FacturaPDF. Request bodies arrive as
// text/plain (StringContent without a media type), so they are read raw and parsed here with
// Newtonsoft; answers are Newtonsoft JSON with the DTOs' PascalCase names.

using System.Globalization;
using System.Text;
using Newtonsoft.Json;

namespace Backend
{
    public static class BackendApp
    {
        /// <summary>Request parsing: dates stay text, so no time-zone conversion touches them.</summary>
        static readonly JsonSerializerSettings RequestSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Builds the app. Arguments: --urls (the usual ASP.NET one; port 0 picks a free port) and
        /// --data FILE (default: data.json beside the assembly).
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args ?? Array.Empty<string>());
            var dataArg = builder.Configuration["data"];
            var dataPath = string.IsNullOrWhiteSpace(dataArg)
                ? Path.Combine(AppContext.BaseDirectory, "data.json")
                : Path.GetFullPath(dataArg);

            var store = BackendStore.Load(dataPath);
            builder.Services.AddSingleton(store);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

            var app = builder.Build();
            MapRoutes(app, store);
            return app;
        }

        /// <summary>The in-memory store of a built app.</summary>
        public static BackendStore Store(WebApplication app) => app.Services.GetRequiredService<BackendStore>();

        // ================================================================== routes

        static void MapRoutes(WebApplication app, BackendStore store)
        {
            var api = app.MapGroup("/api");

            // ---------------------------------------------------------- catalog (GET)
            api.MapGet("/empresa/{id}", (string id, HttpContext ctx) =>
            {
                lock (store.SyncRoot)
                {
                    var c = store.FindCompany(id);
                    if (c == null) return Message("Empresa no encontrada.", 404);
                    var e = c.Empresa.Clone();
                    e.WebServiceURL = AbsoluteUrl(ctx.Request, e.WebServiceURL);
                    return Json(e);
                }
            });
            Catalog(api, store, "sucursales", c => c.Sucursales);
            Catalog(api, store, "banners", c => c.Banners);
            Catalog(api, store, "noticias", c => c.Noticias);
            Catalog(api, store, "preguntas", c => c.Preguntas);
            Catalog(api, store, "servicios", c => c.Servicios);
            Catalog(api, store, "productos", c => c.Productos.Select(p => p.ToDto()).ToList());

            // ---------------------------------------------------------- session
            Post<LoginModel>(api, store, "/session", m =>
            {
                var c = store.FindCompany(m.EmpresaId);
                var u = BackendStore.FindUser(c, m.UserAccount);
                if (u == null || m.Password == null || u.Clave != m.Password)
                {
                    Console.WriteLine($"session {Short(m.EmpresaId)} {m.UserAccount?.Trim()} rechazada");
                    return Results.Content("{}", "application/json; charset=utf-8");
                }
                var s = store.NewSession(c, u);
                Console.WriteLine($"session {Short(c.Id)} {u.Cuenta} {s.SessionId}");
                return Json(new LoginResult
                {
                    SessionId = s.SessionId,
                    Nombre = u.Nombre,
                    Email = u.Email,
                    Telefono = u.Telefono,
                    Sucursal = u.Sucursal,
                    FotoPerfilUrl = u.FotoPerfilUrl ?? string.Empty
                });
            });

            // ---------------------------------------------------------- account reads
            UserPost<RecepcionesModel>(api, store, "/recepciones", (m, c, u) => Json(u.Recepciones));
            UserPost<RecepcionesModel>(api, store, "/prealertas", (m, c, u) => Json(u.PreAlertas));
            UserPost<RecepcionesModel>(api, store, "/estado", (m, c, u) => Json(u.Estado));
            UserPost<RecepcionesModel>(api, store, "/direccionesregistradas", (m, c, u) => Json(u.Direcciones));
            UserPost<RecepcionesModel>(api, store, "/tarjetasregistradas", (m, c, u) => Json(u.Tarjetas));

            UserPost<HistoriaModel>(api, store, "/historia", (m, c, u) =>
            {
                if (!TryDate(m.Desde, out var desde) || !TryDate(m.Hasta, out var hasta))
                    return Message("Debe especificar las fechas Desde y Hasta.", 400);
                var hastaExcl = hasta.AddDays(1); // the whole Hasta day counts
                var recs = u.Recepciones.Concat(u.Entregadas)
                    .Where(r => r.FechaHora >= desde && r.FechaHora < hastaExcl)
                    .OrderByDescending(r => r.FechaHora)
                    .ToList();
                return Json(recs);
            });

            Post<CalculadoraModel>(api, store, "/calculadora", m =>
            {
                var c = store.FindCompany(m.EmpresaId);
                if (c == null) return Message("Empresa no encontrada.", 404);
                var productos = c.Productos.Where(p => !p.Deleted).OrderBy(p => p.Orden).ToList();
                var prod = string.IsNullOrWhiteSpace(m.Producto)
                    ? productos.FirstOrDefault()
                    : productos.FirstOrDefault(p => string.Equals(p.Codigo, m.Producto.Trim(), StringComparison.OrdinalIgnoreCase));
                if (prod?.Tarifa == null) return Message("Producto no encontrado.", 404);
                store.TryGetSession(m.SessionId, m.EmpresaId, out _, out var u); // optional: only picks the office
                var oficina = u?.Sucursal ?? c.Sucursales.OrderBy(s => s.Orden).FirstOrDefault()?.Codigo ?? string.Empty;
                return Json(Tarifas(c, prod, oficina, m.Libras, m.ValorFOB));
            });

            // ---------------------------------------------------------- account changes
            UserPost<PreAlertaModel>(api, store, "/prealerta", (m, c, u) =>
            {
                var tracking = m.Tracking?.Trim();
                var transportista = m.Transportista?.Trim();
                if (string.IsNullOrEmpty(tracking)) return Message("Debe especificar el tracking.");
                if (string.IsNullOrEmpty(transportista)) return Message("Debe especificar el transportista.");
                if (m.Fob < 0) return Message("El valor FOB no puede ser negativo.");
                if (u.PreAlertas.Any(p => string.Equals(p.Tracking, tracking, StringComparison.OrdinalIgnoreCase)))
                    return Message($"El tracking {tracking} ya fue pre-alertado.");
                u.PreAlertas.Add(new PreAlertaDto
                {
                    TransportistaID = transportista,
                    EnviaNombre = m.Proveedor?.Trim() ?? string.Empty,
                    Tracking = tracking,
                    Contenido = m.Contenido?.Trim() ?? string.Empty,
                    FOB = m.Fob,
                    FacturaUrl = m.FacturaUrl ?? string.Empty,
                    FechaEntrega = m.Fecha ?? string.Empty,
                    Comentario = string.Empty,
                    FacturaTexto = string.Empty,
                    AgregadoPor = u.Cuenta,
                    AgregadoEn = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", Inv)
                });
                Console.WriteLine($"prealerta {Short(c.Id)} {u.Cuenta} {transportista} {tracking} FOB {m.Fob.ToString("0.00", Inv)}");
                return Message(string.Empty);
            });

            UserPost<PostAlertaModel>(api, store, "/postalerta", (m, c, u) =>
            {
                var rec = FindRecepcion(u.Recepciones, m.RecepcionId);
                if (rec == null) return Message($"La recepción {m.RecepcionId} no existe en su cuenta.");
                if (string.IsNullOrWhiteSpace(m.FacturaUrl)) return Message("Debe adjuntar la factura.");
                rec.FotoFacturaUrl = m.FacturaUrl.Trim();
                rec.Retenido = false;
                Console.WriteLine($"postalerta {Short(c.Id)} {u.Cuenta} {rec.RecepcionID} FOB {m.Fob.ToString("0.00", Inv)} {rec.FotoFacturaUrl}");
                return Message(string.Empty);
            });

            UserPost<PaquetesModel>(api, store, "/solicitardomicilio", (m, c, u) =>
            {
                if (!c.Empresa.HasDelivery) return Message("El servicio de entrega a domicilio no está disponible.", 400);
                var ids = (m.Paquetes ?? new List<string>()).Where(id => !string.IsNullOrWhiteSpace(id)).ToList();
                if (ids.Count == 0) return Message("Debe seleccionar al menos un paquete.", 400);
                var recs = new List<RecepcionDto>();
                foreach (var id in ids)
                {
                    var rec = FindRecepcion(u.Recepciones, id);
                    if (rec == null) return Message($"La recepción {id} no existe en su cuenta.", 400);
                    if (!rec.Disponible && rec.Progreso != 4) return Message($"La recepción {id} no está disponible.", 400);
                    recs.Add(rec);
                }
                var now = DateTime.Now;
                foreach (var rec in recs.Where(r => r.Progreso != 4))
                {
                    rec.Progreso = 4;
                    rec.Disponible = false; // now listed as a home delivery, no longer as available
                    rec.Estatus = "DOMICILIO SOLICITADO";
                    foreach (var p in rec.Paquetes)
                    {
                        p.Status = rec.Estatus;
                        p.Historia.Add(new EstatusDto
                        {
                            PaqueteID = p.PaqueteID,
                            NombreEstatus = rec.Estatus,
                            Fecha = now.ToString("dd/MM/yyyy HH:mm", Inv),
                            Ciudad = "SANTO DOMINGO",
                            FechaHora = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond)
                        });
                    }
                }
                Console.WriteLine($"solicitardomicilio {Short(c.Id)} {u.Cuenta} {string.Join(",", recs.Select(r => r.RecepcionID))}");
                return Message(string.Empty);
            });

            UserPost<PaquetesModel>(api, store, "/notificarretiro", (m, c, u) =>
            {
                var notice = new PickupNotice
                {
                    EmpresaId = c.Id,
                    Cuenta = u.Cuenta,
                    Usuario = m.Usuario,
                    SessionId = m.SessionId,
                    Paquetes = (m.Paquetes ?? new List<string>()).ToList(),
                    Fecha = DateTime.Now
                };
                store.PickupNotices.Add(notice);
                Console.WriteLine($"notificarretiro {Short(c.Id)} {u.Cuenta} {string.Join(",", notice.Paquetes)}");
                return Message(string.Empty);
            });

            Post<UpdateProfileModel>(api, store, "/updateprofilephoto", m =>
            {
                var c = store.FindCompany(m.EmpresaId);
                if (c == null) return Message("Empresa no encontrada.", 404);
                var u = BackendStore.FindUser(c, m.Cuenta);
                if (u == null) return Message("Cuenta no encontrada.", 404);
                u.FotoPerfilUrl = m.PhotoUrl?.Trim() ?? string.Empty;
                Console.WriteLine($"updateprofilephoto {Short(c.Id)} {u.Cuenta} {(u.FotoPerfilUrl.Length == 0 ? "(sin foto)" : u.FotoPerfilUrl)}");
                return Message(string.Empty);
            });

            Post<UserModel>(api, store, "/rememberpassword", m =>
            {
                var c = store.FindCompany(m.EmpresaId);
                if (c == null) return Message("Empresa no encontrada.", 404);
                var u = BackendStore.FindUser(c, m.Account)
                        ?? (string.IsNullOrWhiteSpace(m.Email) ? null
                            : c.Usuarios.FirstOrDefault(x => string.Equals(x.Email, m.Email.Trim(), StringComparison.OrdinalIgnoreCase)));
                store.RememberPasswordRequests.Add(new RememberPasswordRequest
                {
                    EmpresaId = c.Id,
                    Account = m.Account,
                    Email = m.Email,
                    Cuenta = u?.Cuenta,
                    Fecha = DateTime.Now
                });
                Console.WriteLine($"rememberpassword {Short(c.Id)} cuenta='{m.Account}' email='{m.Email}' -> {u?.Cuenta ?? "sin coincidencia"}");
                return Message(string.Empty); // same answer either way
            });

            // ---------------------------------------------------------- payment site links
            UserPost<RecepcionesModel>(api, store, "/urlagregartarjeta", (m, c, u) =>
                Json(new UrlResultDto
                {
                    Url = $"{PaymentSite(c)}/tarjetas/agregar?cuenta={Esc(u.Cuenta)}&sesion={Esc(m.SessionId.Trim())}"
                }));

            UserPost<PagoEnLineaModel>(api, store, "/urlpagoenlinea", (m, c, u) =>
            {
                // Guias: comma-separated RecepcionIDs; empty means every available reception.
                List<RecepcionDto> recs;
                if (string.IsNullOrWhiteSpace(m.Guias))
                {
                    recs = u.Recepciones.Where(r => r.Disponible).ToList();
                }
                else
                {
                    recs = new List<RecepcionDto>();
                    foreach (var id in m.Guias.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    {
                        var rec = FindRecepcion(u.Recepciones, id);
                        if (rec == null) return Message($"La recepción {id} no existe en su cuenta.", 400);
                        recs.Add(rec);
                    }
                }
                if (recs.Count == 0) return Message("No tiene paquetes disponibles para pagar.", 400);

                var tarjeta = string.IsNullOrWhiteSpace(m.TokenTarjeta)
                    ? u.Tarjetas.FirstOrDefault(t => t.Primaria) ?? u.Tarjetas.FirstOrDefault()
                    : u.Tarjetas.FirstOrDefault(t => t.Token == m.TokenTarjeta.Trim());
                if (tarjeta == null) return Message("Tarjeta no registrada.", 400);

                var url = new StringBuilder($"{PaymentSite(c)}/pagos/checkout?cuenta={Esc(u.Cuenta)}&sesion={Esc(m.SessionId.Trim())}");
                url.Append("&guias=").Append(Esc(string.Join(",", recs.Select(r => r.RecepcionID))));
                url.Append("&monto=").Append(recs.Sum(r => ParseMoney(r.TotalNeto)).ToString("0.00", Inv));
                url.Append("&tarjeta=").Append(Esc(tarjeta.Token));
                url.Append("&domicilio=").Append(m.Domicilio ? "1" : "0");
                if (m.Domicilio)
                {
                    var dir = string.IsNullOrWhiteSpace(m.DireccionId)
                        ? u.Direcciones.FirstOrDefault(d => d.Principal) ?? u.Direcciones.FirstOrDefault()
                        : u.Direcciones.FirstOrDefault(d => d.Id.ToString(Inv) == m.DireccionId.Trim());
                    if (dir == null) return Message("Dirección no registrada.", 400);
                    url.Append("&direccion=").Append(dir.Id.ToString(Inv));
                }
                if (!string.IsNullOrWhiteSpace(m.Nota)) url.Append("&nota=").Append(Esc(m.Nota.Trim()));
                return Json(new UrlResultDto { Url = url.ToString() });
            });

            // ---------------------------------------------------------- invoice text (the company's "web service")
            app.MapGet("/ws/FacturaPDF", (HttpContext ctx) =>
            {
                var q = ctx.Request.Query;
                string token = q["TokenID"], sesion = q["idsesion"], numero = q["NUmero"];
                if (string.IsNullOrWhiteSpace(numero)) return Results.Text("Debe especificar el número.", "text/plain; charset=utf-8", Encoding.UTF8, 400);
                lock (store.SyncRoot)
                {
                    var text = Factura(store, token, sesion, numero.Trim());
                    return text == null
                        ? Results.Text($"Documento {numero} no encontrado.", "text/plain; charset=utf-8", Encoding.UTF8, 404)
                        : Results.Text(text, "text/plain; charset=utf-8", Encoding.UTF8, 200);
                }
            });
        }

        // ================================================================== route helpers

        static void Catalog<T>(RouteGroupBuilder api, BackendStore store, string name, Func<CompanyData, List<T>> select)
        {
            api.MapGet($"/{name}/{{id}}", (string id) =>
            {
                lock (store.SyncRoot)
                {
                    var c = store.FindCompany(id);
                    return c == null ? Message("Empresa no encontrada.", 404) : Json(select(c));
                }
            });
        }

        /// <summary>POST whose body (any content type) is parsed as T; the handler runs under the store lock.</summary>
        static void Post<T>(RouteGroupBuilder api, BackendStore store, string path, Func<T, IResult> handle) where T : class
        {
            api.MapPost(path, (Func<HttpContext, Task<IResult>>)(async ctx =>
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
                    body = await reader.ReadToEndAsync();
                T model;
                try
                {
                    model = JsonConvert.DeserializeObject<T>(body, RequestSettings);
                }
                catch (JsonException ex)
                {
                    return Message("Solicitud inválida: " + ex.Message, 400);
                }
                if (model == null) return Message("Solicitud vacía.", 400);
                lock (store.SyncRoot) return handle(model);
            }));
        }

        /// <summary>Like Post, for calls that need a valid session: an unknown one answers 401.</summary>
        static void UserPost<T>(RouteGroupBuilder api, BackendStore store, string path, Func<T, CompanyData, UserRecord, IResult> handle)
            where T : RecepcionesModel
        {
            Post<T>(api, store, path, m =>
                store.TryGetSession(m.SessionId, m.EmpresaId, out var c, out var u)
                    ? handle(m, c, u)
                    : Message("Sesión inválida o expirada.", 401));
        }

        static IResult Json(object value, int status = 200) =>
            Results.Content(JsonConvert.SerializeObject(value), "application/json; charset=utf-8", Encoding.UTF8, status);

        /// <summary>A JSON string body: "" means accepted, any other text is the message the app shows.</summary>
        static IResult Message(string text, int status = 200) => Json(text ?? string.Empty, status);

        static string Short(string id) => string.IsNullOrEmpty(id) ? "-" : id.Length > 8 ? id.Substring(0, 8) : id;

        static string Esc(string s) => Uri.EscapeDataString(s ?? string.Empty);

        static string PaymentSite(CompanyData c) => (c.Empresa.UrlServidor ?? string.Empty).TrimEnd('/');

        /// <summary>A relative WebServiceURL ("/ws") becomes scheme://host[:port]/ws of the request.</summary>
        static string AbsoluteUrl(HttpRequest req, string value)
        {
            if (string.IsNullOrWhiteSpace(value)) value = "/ws";
            if (Uri.TryCreate(value, UriKind.Absolute, out var abs) && (abs.Scheme == "http" || abs.Scheme == "https"))
                return value;
            return $"{req.Scheme}://{req.Host}/{value.TrimStart('/')}";
        }

        static RecepcionDto FindRecepcion(IEnumerable<RecepcionDto> recs, string id) =>
            string.IsNullOrWhiteSpace(id) ? null
                : recs.FirstOrDefault(r => string.Equals(r.RecepcionID, id.Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>The calendar date written in an ISO text ("2026-11-13T00:00:00-04:00" gives 2026-11-13), offset ignored.</summary>
        static bool TryDate(string text, out DateTime date)
        {
            date = default;
            if (string.IsNullOrWhiteSpace(text)) return false;
            if (DateTimeOffset.TryParse(text.Trim(), Inv, DateTimeStyles.None, out var dto))
            {
                date = dto.DateTime.Date;
                return true;
            }
            return false;
        }

        /// <summary>"1,234.56" gives 1234.56.</summary>
        static double ParseMoney(string text) =>
            double.TryParse((text ?? string.Empty).Replace(",", string.Empty), NumberStyles.Float, Inv, out var v) ? v : 0;

        static double R2(double v) => Math.Round(v, 2, MidpointRounding.AwayFromZero);

        // ================================================================== rate calculator

        static List<TarifaDTO> Tarifas(CompanyData c, ProductoRecord prod, string oficina, double libras, double fob)
        {
            var t = prod.Tarifa;
            if (double.IsNaN(libras) || libras < 0) libras = 0;
            if (double.IsNaN(fob) || fob < 0) fob = 0;
            var lines = new List<TarifaDTO>();

            TarifaDTO Line(string productoId, string nombre, string unidad, double cantidad, double precio, double pctDesc, double pctImp, string comentario)
            {
                var bruto = R2(cantidad * precio);
                var descuento = R2(bruto * pctDesc / 100);
                var impuesto = R2((bruto - descuento) * pctImp / 100);
                var line = new TarifaDTO
                {
                    CompaniaID = c.Id,
                    OficinaID = oficina,
                    TransaccionID = string.Empty,
                    TransaccionDetalleID = (lines.Count + 1).ToString(Inv),
                    ProductoID = productoId,
                    ProductoNombre = nombre,
                    AlmacenID = string.Empty,
                    Cantidad = cantidad,
                    UnidadID = unidad,
                    Piezas = 1,
                    Precio = precio,
                    Bruto = bruto,
                    PctDesc = pctDesc,
                    Descuento = descuento,
                    PctImp = pctImp,
                    Impuesto = impuesto,
                    Neto = R2(bruto - descuento + impuesto),
                    MonedaID = t.MonedaID,
                    Comentario = comentario
                };
                lines.Add(line);
                return line;
            }

            var lb = Math.Ceiling(Math.Max(libras, Math.Max(t.LibraMinima, 1)));
            var flete = Line(prod.Codigo, $"Flete {prod.Titulo}", "LB", lb, t.PrecioLibra, t.PctDescuento, t.PctImpuesto,
                $"{lb.ToString("0", Inv)} lb x {t.MonedaID}{t.PrecioLibra.ToString("#,##0.00", Inv)}");

            var combustible = R2(flete.Bruto * t.PctCombustible / 100);
            Line("MANEJO", "Manejo y combustible", "UND", 1, R2(t.CargoManejo + combustible), 0, t.PctImpuesto,
                $"Manejo {t.CargoManejo.ToString("#,##0.00", Inv)} + combustible {t.PctCombustible.ToString("0.##", Inv)}%");

            if (fob > t.FobExento)
            {
                Line("ADUANA", "Cargo de aduana", "UND", 1, R2(fob * t.TasaCambio * t.PctAduana / 100), 0, 0,
                    $"{t.PctAduana.ToString("0.##", Inv)}% de FOB US${fob.ToString("#,##0.00", Inv)}" +
                    (t.TasaCambio != 1 ? $" a tasa {t.TasaCambio.ToString("0.00", Inv)}" : string.Empty));
            }
            return lines;
        }

        // ================================================================== invoice text

        /// <summary>
        /// Looks NUmero up as a RecepcionID (current or delivered), a statement Documento or a
        /// pre-alert Tracking. A known idsesion limits the search to that user; otherwise a TokenID
        /// that matches a company limits it to that company, and else every company is searched.
        /// </summary>
        static string Factura(BackendStore store, string token, string sesion, string numero)
        {
            IEnumerable<(CompanyData c, UserRecord u)> scope;
            if (store.TryGetSession(sesion, null, out var sc, out var su))
                scope = new[] { (sc, su) };
            else
            {
                var companies = store.Companies.Values.Where(c => !string.IsNullOrEmpty(token) && c.Empresa.TokenID == token).ToList();
                if (companies.Count == 0) companies = store.Companies.Values.ToList();
                scope = companies.SelectMany(c => c.Usuarios.Select(u => (c, u)));
            }

            foreach (var (c, u) in scope)
            {
                var rec = FindRecepcion(u.Recepciones.Concat(u.Entregadas), numero);
                if (rec != null) return FacturaRecepcion(c, u, rec);
                var doc = u.Estado.FirstOrDefault(e => string.Equals(e.Documento, numero, StringComparison.OrdinalIgnoreCase));
                if (doc != null) return FacturaDocumento(c, u, doc);
                var pa = u.PreAlertas.FirstOrDefault(p => string.Equals(p.Tracking, numero, StringComparison.OrdinalIgnoreCase));
                if (pa != null) return FacturaPreAlerta(c, u, pa);
            }
            return null;
        }

        static string Moneda(CompanyData c, string productoCodigo) =>
            (c.Productos.FirstOrDefault(p => string.Equals(p.Codigo, productoCodigo, StringComparison.OrdinalIgnoreCase))
             ?? c.Productos.FirstOrDefault())?.Tarifa?.MonedaID ?? "US$";

        static StringBuilder Header(CompanyData c, UserRecord u, string titulo, string numero, string fecha)
        {
            var sb = new StringBuilder();
            sb.AppendLine(c.Empresa.Nombre);
            if (!string.IsNullOrEmpty(c.Empresa.PaginaWeb)) sb.AppendLine(c.Empresa.PaginaWeb);
            sb.AppendLine(new string('-', 48));
            sb.AppendLine($"{titulo} No. {numero}");
            sb.AppendLine($"Fecha:    {fecha}");
            sb.AppendLine($"Cliente:  {u.Cuenta} - {u.Nombre}");
            sb.AppendLine(new string('-', 48));
            return sb;
        }

        static string FacturaRecepcion(CompanyData c, UserRecord u, RecepcionDto r)
        {
            var sb = Header(c, u, "FACTURA", r.RecepcionID, r.Fecha);
            sb.AppendLine($"Producto: {r.Producto}   Suplidor: {r.Suplidor}   Enviado por: {r.EnviadoPor}");
            sb.AppendLine($"Contenido: {r.Contenido}");
            sb.AppendLine($"Rastreo:  {r.NumeroRastreo}");
            sb.AppendLine($"Paquetes: {r.CantidadPaquetes}   Peso: {r.TotalPeso} lb   Volumen: {r.TotalVolumen}");
            foreach (var p in r.Paquetes)
                sb.AppendLine($"  {p.PaqueteID,-3} {p.Rastreo,-24} {p.Mercancia,-28} {p.Libras,8} lb");
            sb.AppendLine(new string('-', 48));
            sb.AppendLine($"TOTAL {Moneda(c, r.Producto)} {r.TotalNeto}");
            sb.AppendLine($"Estatus: {r.Estatus}");
            return sb.ToString();
        }

        static string FacturaDocumento(CompanyData c, UserRecord u, EstadoDto d)
        {
            var sb = Header(c, u, "FACTURA", d.Documento, d.SoloFecha);
            sb.AppendLine($"Balance pendiente: {Moneda(c, null)} {d.Balance.ToString("#,##0.00", Inv)}");
            sb.AppendLine(d.DiasVencidos > 0 ? $"Días vencidos: {d.DiasVencidos}" : "Al día");
            return sb.ToString();
        }

        static string FacturaPreAlerta(CompanyData c, UserRecord u, PreAlertaDto p)
        {
            var sb = Header(c, u, "PRE-ALERTA", p.Tracking, p.AgregadoEn);
            sb.AppendLine($"Transportista: {p.TransportistaID}   Proveedor: {p.EnviaNombre}");
            sb.AppendLine($"Contenido: {p.Contenido}");
            sb.AppendLine($"Entrega estimada: {p.FechaEntrega}");
            sb.AppendLine($"Valor FOB: US$ {p.FOB.ToString("#,##0.00", Inv)}");
            if (!string.IsNullOrEmpty(p.FacturaUrl)) sb.AppendLine($"Factura del proveedor: {p.FacturaUrl}");
            return sb.ToString();
        }
    }
}
