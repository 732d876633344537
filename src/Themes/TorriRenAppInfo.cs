/*
 * Provides one client company's constant IAppInfo profile, with identifiers, names, image
 * resources, flags and store links, all as getters over literals.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class TorriRenAppInfo : IAppInfo
    {
        public string EmpresaID => "ebb66ab7-db15-4267-9ef4-92abcb5273eb";
        public string Nombre => "TorriRen";
        public string MetricsID => "TORRIREN";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_torriren.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_torriren.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        /// <summary>
        /// Login system version 2, which it shares with Prinelio. Its feature flags stay off,
        /// unlike Prinelio's.
        /// </summary>
        public int LoginSystemVersion => 2;
        public string AppStoreUrl => "https://apps.apple.com/us/app/torriren/id948705193";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.torriren";
    }
}
