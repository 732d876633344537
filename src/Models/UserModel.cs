/*
 * User data posted whole by SyncService.RememberPassword; any property the caller leaves unset is
 * serialized as null.
 */
namespace lanvaNix.Models
{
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
}
