/*
 * Returns a constant IAppInfo profile for one client company: identifier, names, logo and card
 * image resources, both feature flags off, login system version 1 and the two store links. Every
 * member is a getter over a literal, so the class has no fields and every read gives the same
 * value.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class ZendetraAppInfo : IAppInfo
    {
        public string EmpresaID => "cb52a219-2ad7-4493-ac22-b0cb9f09367b";
        public string Nombre => "Zendetra";
        public string MetricsID => "ZENDETRA";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_zendetra.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_zendetra.png";
        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/zendetra/id1605644619";

        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.zendetra";

    }
}
