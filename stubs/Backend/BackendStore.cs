// Stand-in for the courier's web service (not the real one): the in-memory store.
// It is loaded once from the data file (data.json) and every change made through the endpoints
// lives only in memory for the life of the process; nothing is written back to the file.
//
// Tests reach it with BackendApp.Store(app) or app.Services.GetRequiredService<BackendStore>().
// The endpoints hold SyncRoot while they read or change anything; a test that inspects the store
// while requests may still be running should do the same (lock (store.SyncRoot) { ... }).

using Newtonsoft.Json;

namespace Backend
{
    /// <summary>Layout of data.json: companies keyed by EmpresaID.</summary>
    public class BackendData
    {
        /// <summary>Stamped on every record that has no LastUpdate of its own.</summary>
        public DateTimeOffset LastUpdate { get; set; }
        public Dictionary<string, CompanyData> Empresas { get; set; } = new Dictionary<string, CompanyData>();
    }

    public class CompanyData
    {
        public EmpresaRecord Empresa { get; set; }
        public List<SucursalDTO> Sucursales { get; set; } = new List<SucursalDTO>();
        public List<BannerDTO> Banners { get; set; } = new List<BannerDTO>();
        public List<NoticiaDTO> Noticias { get; set; } = new List<NoticiaDTO>();
        public List<PreguntaDTO> Preguntas { get; set; } = new List<PreguntaDTO>();
        public List<ServicioDTO> Servicios { get; set; } = new List<ServicioDTO>();
        public List<ProductoRecord> Productos { get; set; } = new List<ProductoRecord>();
        public List<UserRecord> Usuarios { get; set; } = new List<UserRecord>();

        public string Id => Empresa.RegistroID;
    }

    /// <summary>A customer account with everything the account endpoints answer.</summary>
    public class UserRecord
    {
        public string Cuenta { get; set; }
        public string Clave { get; set; }
        public string Nombre { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        /// <summary>Codigo of the user's branch (Sucursal.Codigo).</summary>
        public string Sucursal { get; set; }
        public string FotoPerfilUrl { get; set; }
        /// <summary>Current receptions: answered by `recepciones` (and by `historia` when in range).</summary>
        public List<RecepcionDto> Recepciones { get; set; } = new List<RecepcionDto>();
        /// <summary>Delivered receptions: answered only by `historia`.</summary>
        public List<RecepcionDto> Entregadas { get; set; } = new List<RecepcionDto>();
        public List<PreAlertaDto> PreAlertas { get; set; } = new List<PreAlertaDto>();
        public List<EstadoDto> Estado { get; set; } = new List<EstadoDto>();
        public List<DireccionRegistradaDto> Direcciones { get; set; } = new List<DireccionRegistradaDto>();
        public List<TarjetaRegistradaDto> Tarjetas { get; set; } = new List<TarjetaRegistradaDto>();
    }

    public class SessionInfo
    {
        public string SessionId { get; set; }
        public string EmpresaId { get; set; }
        public string Cuenta { get; set; }
        public DateTime Creada { get; set; }
    }

    /// <summary>One `rememberpassword` call. Cuenta is the matched account, or null when none matched.</summary>
    public class RememberPasswordRequest
    {
        public string EmpresaId { get; set; }
        public string Account { get; set; }
        public string Email { get; set; }
        public string Cuenta { get; set; }
        public DateTime Fecha { get; set; }
    }

    /// <summary>One `notificarretiro` call. Paquetes are the RecepcionIDs the app sent.</summary>
    public class PickupNotice
    {
        public string EmpresaId { get; set; }
        public string Cuenta { get; set; }
        public string Usuario { get; set; }
        public string SessionId { get; set; }
        public List<string> Paquetes { get; set; } = new List<string>();
        public DateTime Fecha { get; set; }
    }

    public sealed class BackendStore
    {
        /// <summary>Held by every endpoint while it reads or changes the store.</summary>
        public object SyncRoot { get; } = new object();

        /// <summary>Full path of the data file this store was loaded from.</summary>
        public string DataPath { get; private set; }

        /// <summary>Companies keyed by EmpresaID (case-insensitive).</summary>
        public Dictionary<string, CompanyData> Companies { get; private set; }

        /// <summary>Every session issued by `session`, keyed by SessionId; none expire.</summary>
        public Dictionary<string, SessionInfo> Sessions { get; } = new Dictionary<string, SessionInfo>();

        public List<RememberPasswordRequest> RememberPasswordRequests { get; } = new List<RememberPasswordRequest>();

        public List<PickupNotice> PickupNotices { get; } = new List<PickupNotice>();

        public static BackendStore Load(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException($"Backend data file not found: {path}", path);

            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            var data = JsonConvert.DeserializeObject<BackendData>(File.ReadAllText(path), settings)
                       ?? throw new InvalidDataException($"Empty backend data file: {path}");

            var store = new BackendStore
            {
                DataPath = path,
                Companies = new Dictionary<string, CompanyData>(StringComparer.OrdinalIgnoreCase)
            };
            foreach (var (id, company) in data.Empresas)
            {
                Normalize(id, company, data.LastUpdate);
                store.Companies[id] = company;
            }
            return store;
        }

        /// <summary>Fills what data.json leaves implicit: owner ids, LastUpdate stamps, parent ids.</summary>
        static void Normalize(string id, CompanyData c, DateTimeOffset lastUpdate)
        {
            c.Empresa ??= new EmpresaRecord();
            c.Empresa.RegistroID ??= id;
            if (c.Empresa.LastUpdate == default) c.Empresa.LastUpdate = lastUpdate;

            void Stamp(BaseDTO r) { if (r.LastUpdate == default) r.LastUpdate = lastUpdate; }
            foreach (var r in c.Sucursales) { r.Empresa ??= id; Stamp(r); }
            foreach (var r in c.Banners) { r.Empresa ??= id; Stamp(r); }
            foreach (var r in c.Noticias) { r.Empresa ??= id; Stamp(r); }
            foreach (var r in c.Preguntas) { r.Empresa ??= id; Stamp(r); }
            foreach (var r in c.Servicios) { r.Empresa ??= id; Stamp(r); }
            foreach (var r in c.Productos) { r.Empresa ??= id; Stamp(r); }

            foreach (var u in c.Usuarios)
            {
                u.FotoPerfilUrl ??= string.Empty;
                foreach (var rec in u.Recepciones.Concat(u.Entregadas))
                {
                    rec.Paquetes ??= new List<PaqueteDto>();
                    if (rec.CantidadPaquetes == 0) rec.CantidadPaquetes = rec.Paquetes.Count;
                    foreach (var p in rec.Paquetes)
                    {
                        p.RecepcionID ??= rec.RecepcionID;
                        p.Historia ??= new List<EstatusDto>();
                        foreach (var h in p.Historia) h.PaqueteID ??= p.PaqueteID;
                    }
                }
            }
        }

        public CompanyData FindCompany(string empresaId) =>
            empresaId != null && Companies.TryGetValue(empresaId.Trim(), out var c) ? c : null;

        /// <summary>Account match: trimmed, case-insensitive.</summary>
        public static UserRecord FindUser(CompanyData company, string cuenta)
        {
            if (company == null || string.IsNullOrWhiteSpace(cuenta)) return null;
            var key = cuenta.Trim();
            return company.Usuarios.FirstOrDefault(u => string.Equals(u.Cuenta?.Trim(), key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Convenience for tests: a user by company id and account.</summary>
        public UserRecord FindUser(string empresaId, string cuenta) => FindUser(FindCompany(empresaId), cuenta);

        /// <summary>Issues a new session id; earlier sessions of the same user stay valid.</summary>
        public SessionInfo NewSession(CompanyData company, UserRecord user)
        {
            var s = new SessionInfo
            {
                SessionId = Guid.NewGuid().ToString("N"),
                EmpresaId = company.Id,
                Cuenta = user.Cuenta,
                Creada = DateTime.Now
            };
            Sessions[s.SessionId] = s;
            return s;
        }

        /// <summary>
        /// The company and user of a session. A non-empty empresaId must be the session's company.
        /// Returns false for an unknown session.
        /// </summary>
        public bool TryGetSession(string sessionId, string empresaId, out CompanyData company, out UserRecord user)
        {
            company = null;
            user = null;
            if (string.IsNullOrWhiteSpace(sessionId) || !Sessions.TryGetValue(sessionId.Trim(), out var s))
                return false;
            if (!string.IsNullOrWhiteSpace(empresaId) && !string.Equals(empresaId.Trim(), s.EmpresaId, StringComparison.OrdinalIgnoreCase))
                return false;
            company = FindCompany(s.EmpresaId);
            user = FindUser(company, s.Cuenta);
            return user != null;
        }
    }
}
