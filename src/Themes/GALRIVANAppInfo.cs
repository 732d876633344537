/*
 * Defines a constant IAppInfo profile for one client company: its identifier, names, image
 * resource names, feature flags and login version. Every member returns a literal with no logic or
 * state.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class GALRIVANAppInfo : IAppInfo
    {
        public string EmpresaID => "a2695534-9b0d-424f-949c-bb9d5cb453ce";
        public string Nombre => "GALRIVAN";
        /// <summary>
        /// The same text as Nombre. Both read "GALRIVAN".
        /// </summary>
        public string MetricsID => "GALRIVAN";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_galrivan.png";
        
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_galrivan.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        /// <summary>
        /// Both store links are empty strings here, unlike the other profiles in this folder.
        /// </summary>
        public string AppStoreUrl => "";

        public string PlayStoreUrl => "";
    }
}
