using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    /// <summary>
    /// Branding and settings profile for one client company. The display name differs from the
    /// class and metrics names, which keep RALRERIA.
    /// </summary>
    public class RalreRiaAppInfo : IAppInfo
    {
        public string EmpresaID => "721f4027-6897-47bb-9103-f25a78c38473";
        /// <summary>
        /// Shown to users as the company name. MetricsID stays "RALRERIA" so metrics keep their tag.
        /// </summary>
        public string Nombre => "Pick n' Send";
        public string MetricsID => "RALRERIA";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_ralreria.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_ralreria.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/pick-n-send/id924940347";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.ralreria"; 
    }
}
