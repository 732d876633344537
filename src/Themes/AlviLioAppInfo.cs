/*
 * Supplies one client company's fixed branding and settings through IAppInfo: identifiers, display
 * and metrics names, embedded image resource names, feature flags, login version and store links.
 * Every member is an expression-bodied getter that returns a literal, so the class holds no state
 * and each read returns the same value.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class AlviLioAppInfo : IAppInfo
    {
        public string EmpresaID => "257de406-e7d8-41ec-8195-2b2113e393e9";
        public string Nombre => "AlviLio";
        public string MetricsID => "ALVILIO";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_alvilio.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_alvilio.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/alvilio/id1457958884";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.alvilio";
    }
}
