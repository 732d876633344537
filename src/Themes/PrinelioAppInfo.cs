/*
 * Supplies a constant IAppInfo profile for one client company, built like its sibling profiles
 * from literal-returning getters.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class PrinelioAppInfo : IAppInfo
    {
        public string EmpresaID => "678cf44a-4996-4002-81fa-a4d170f4f7c0";
        public string Nombre => "Prinelio";
        public string MetricsID => "PRINELIO";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_prinelio.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_prinelio.png";

        public string LoginImageResourceName => "";
        /// <summary>
        /// This is the only profile here that sets both ShowEstadoDeCuenta and UseAdvancedPayment
        /// to true. It also uses login system version 2, which it shares with TorriRen.
        /// </summary>
        public bool ShowEstadoDeCuenta => true;
        public bool UseAdvancedPayment => true;
        public int LoginSystemVersion => 2;
        public string AppStoreUrl => "https://apps.apple.com/us/app/prinelio-express/id1046385129";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.prinelio";
    }
}
