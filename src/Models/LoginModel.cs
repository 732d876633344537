/*
 * Login request body that SyncService.GetSessionAsync builds and posts, and the LoginResult it
 * parses from a successful reply, including the SessionId.
 */
namespace lanvaNix.Models
{
    public class LoginModel
    {
        public string EmpresaId { get; set; }
        public string UserAccount { get; set; }
        public string Password { get; set; }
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
}
