/*
 * Holds two fixed navigation paths, one for the main page under a menu and navigation page and one
 * for the login page.
 */
namespace lanvaNix.Helpers
{
    public static class Navigation
    {
        public static string MainPage => "/MenuPage/NavigationPage/MainPage";
        public static string LoginPage => "/NavigationPage/LoginPage";
    }
}
