/*
 * Supplies a constant IAppInfo profile for one client company. It holds identifiers, names,
 * embedded image resource names, both feature flags set off, login system version 1 and the two
 * store links. All of these are getters over literals, with no state or computation.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class MelraVikAppInfo : IAppInfo
    {
        public string EmpresaID => "487937a0-59f8-4083-bb2e-6c5bc69e7070";
        public string Nombre => "MelraVik";
        public string MetricsID => "MELRAVIK";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_melravik.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_melravik.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/melravik/id1369174701";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.melravik";
    }
}
