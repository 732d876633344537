/*
 * Gives the fixed IAppInfo values for one client company: its identifier, display and metrics
 * names, logo and card resource names, feature flags, login version and store links. Each is an
 * expression-bodied getter returning a literal, so the profile carries no state and cannot change
 * at run time.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class SelnedorAppInfo : IAppInfo
    {
        public string EmpresaID => "51f1ac99-898e-46d3-9cd9-b6639addb1bf";
        public string Nombre => "Selnedor";
        public string MetricsID => "SELNEDOR";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_selnedor.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_selnedor.png";
        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/selnedor/id1611152559";

        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.selnedor";

    }
}
