using System.Net.Mail;

namespace lanvaNix.Helpers
{
    public static class Utils
    {
        /// <summary>
        /// A single address with a user, an @ and a domain that has a dot, e.g. juan@ejemplo.com.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;

            try
            {
                var address = new MailAddress(email.Trim());
                return address.Address == email.Trim() && address.Host.Contains(".");
            }
            catch
            {
                return false;
            }
        }
    }
}
