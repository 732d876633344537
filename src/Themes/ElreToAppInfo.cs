/*
 * Holds the fixed IAppInfo values for one client company: its identifier, names, image resources,
 * feature switches, login version and store links. All members are getters that return literals,
 * so nothing here changes at run time and any instance gives the same answers.
 */
using lanvaNix.Interfaces;

namespace lanvaNix.Themes
{
    public class ElreToAppInfo : IAppInfo
    {
        public string EmpresaID => "cd61da82-c461-4f19-9b3e-1dfb73274dfe";
        public string Nombre => "ElreTo";
        public string MetricsID => "ELRETO";
        public string AppCenterKey_iOS => "YOUR_APPCENTER_IOS_KEY";
        public string AppCenterKey_Android => "YOUR_APPCENTER_ANDROID_KEY";
        public string LogoResourceName => "lanvaNix.Resources.Images.logo_elreto.png";
        public string CarnetResourceName => "lanvaNix.Resources.Images.carnet_elreto.png";

        public string LoginImageResourceName => "";
        public bool ShowEstadoDeCuenta => false;
        public bool UseAdvancedPayment => false;
        public int LoginSystemVersion => 1;
        public string AppStoreUrl => "https://apps.apple.com/us/app/elreto/id1281252298";
        public string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.lordanor.elreto";
    }
}
