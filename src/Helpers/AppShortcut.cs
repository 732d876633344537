/*
 * Exposes four fixed shortcut action identifiers as static getters; each one returns a string
 * identical to its own property name.
 */
namespace lanvaNix.Helpers
{
    public static class AppShortcut
    {
        public static string ShowRecepcionesAction => "ShowRecepcionesAction";
        public static string ShowCalcultadoraAction => "ShowCalcultadoraAction";
        public static string ShowPreAlertaAction => "ShowPreAlertaAction";
        public static string ShowRastreoAction => "ShowRastreoAction";
    }
}
