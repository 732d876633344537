/*
 * Gives one client company's constant IAppInfo profile, with identifiers, names, image resources,
 * flags, login version and store links, all as literal-returning getters with no state.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class FenrorixAppInfo : IAppInfo
    {
        /// <summary>
        /// Unlike the lower-case identifiers in the other profiles, this one is written in upper
        /// case. An ordinal string comparison against a lower-case form of it would therefore not
        /// match.
        /// </summary>
        public string EmpresaID => "CA9BE28A-F671-41B6-BD48-A4EF25589F27";
        /// <summary>
        /// Evaluates to "Fenrorixs". MetricsID stays "FENRORIX".
        /// </summary>
        public string Nombre => "Fenrorix" + "s";
        public string MetricsID => "FENRORIX";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_fenrorix.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_fenrorix.png";
        public string LoginImageResourceName => "lanvaNix.Resources.Images.login_fenrorix.png";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/fenrorix-courier/id1565345600";

        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.fenrorix";

    }
}
