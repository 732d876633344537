/*
 * Returns one client company's fixed branding and settings through IAppInfo: identifier, display
 * name, metrics tag, logo and card image resource names, feature flags, login system version and
 * store links. Each property is an expression-bodied getter over a literal, so reading it has no
 * side effect and never varies.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class JetPackAppInfo : IAppInfo
    {
        public string EmpresaID => "763e7c33-149b-4738-889d-bd89ebcf4626";
        public string Nombre => "JetPack";
        public string MetricsID => "JETPACK";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_jetpack.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_jetpack.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/jetpack-courier/id1203008860";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.jetpack";
    }
}
