/*
 * Carries company profile fields as a plain data object with no Realm attributes or logic. It
 * repeats most text properties and module switches of the stored Empresa and extends BaseDTO. Each
 * property here starts as null or false.
 */
namespace lanvaNix.Models
{
    public class EmpresaDTO : BaseDTO
    {
        public EmpresaDTO()
        {
        }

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

        /// <summary>
        /// Unlike Empresa, this class has no RegisterURL, MinDistanceToNotify or Erp, so those
        /// values have no place in it.
        /// </summary>
        public string UrlServidor { get; set; }

        public string WebServiceURL { get; set; }

        public string TokenID { get; set; }

        public bool HasPointsModule { get; set; }

        public bool HasAutobuses { get; set; }

        public bool HasPreguntas { get; set; }

        public bool HasPaymentsModule { get; set; }

        public bool HasNotifyModule { get; set; }

        public bool HasDelivery { get; set; }
    }
}
