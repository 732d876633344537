/*
 * Body for SyncService.UpdateProfilePhoto; it carries no session id.
 */
namespace lanvaNix.Models
{
    public class UpdateProfileModel
    {
        public string EmpresaId { get; set; }
        public string Cuenta { get; set; }
        public string PhotoUrl { get; set; }
    }
}
