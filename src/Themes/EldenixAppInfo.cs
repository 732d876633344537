/*
 * Provides a constant IAppInfo profile for one client: the company identifier, the name shown to
 * users, the metrics tag, embedded image resource names, two feature switches, the login system
 * version and the store links.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    /// <summary>
    /// Every getter returns a fixed literal with no fields or logic, so instances are
    /// interchangeable. Unlike several sibling profiles, this one names a login image resource.
    /// </summary>
    public class EldenixAppInfo : IAppInfo
    {
        public string EmpresaID => "08811d51-77bb-4a5b-a908-7d887632307d";
        public string Nombre => "Eldenix";

        public string MetricsID => "ELDENIX";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";

        public string LogoResourceName => "lanvaNix.Resources.Images.logo_eldenix.png";

        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_eldenix.png";

        /// <summary>
        /// Must match the embedded image's manifest name exactly, including the
        /// "lanvaNix.Resources.Images." prefix.
        /// </summary>
        public string LoginImageResourceName => "lanvaNix.Resources.Images.login_eldenix.png";

        public bool ShowEstadoDeCuenta => false;

        public bool UseAdvancedPayment => false;

        public int LoginSystemVersion => 1;

        public string AppStoreUrl => "https://apps.apple.com/us/app/eldenix-courier/id1161427579";

        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.eldenix";
    }
}
