/*
 * Chooses dark or light, where Default follows the OS request. It takes the brand by stripping
 * "AppInfo" from the type name of the registered IAppInfo and loads that brand's theme class by
 * reflection. The theme's resources are written into the application dictionary key by key, so
 * keys the theme lacks keep their old values. The status bar then takes NavBarBackgroundColor if
 * that key holds a Color.
 */
using System;
using System.Linq;
using lanvaNix.Interfaces;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace lanvaNix.Helpers
{
    /// <summary>
    /// Applies the running brand's light or dark theme (Themes/{Brand}/LightTheme or DarkTheme)
    /// over the application resources.
    /// </summary>
    public static class ThemeHelper
    {
        /// <summary>
        /// Theme.Default follows the system's theme.
        /// </summary>
        public static void ChangeTheme(Theme theme, bool force)
        {
            var app = (PrismApplicationBase)Application.Current;
            var dark = theme == Theme.Dark || (theme == Theme.Default && app.RequestedTheme == OSAppTheme.Dark);
            var appInfo = app.Container.Resolve<IAppInfo>();
            var brand = appInfo.GetType().Name.Replace("AppInfo", string.Empty);
            // An implementation named FooAppInfo needs lanvaNix.Themes.Foo.DarkTheme or LightTheme
            // in this assembly; otherwise this call throws.
            var themeType = typeof(ThemeHelper).Assembly.GetType($"lanvaNix.Themes.{brand}.{(dark ? "Dark" : "Light")}Theme", throwOnError: true);
            var themeResources = (ResourceDictionary)Activator.CreateInstance(themeType);

            foreach (var key in themeResources.Keys.ToList())
            {
                app.Resources[key] = themeResources[key];
            }

            if (app.Resources.TryGetValue("NavBarBackgroundColor", out var barColor) && barColor is Color color)
            {
                app.Container.Resolve<IEnvironment>().SetStatusBarColor(color, !dark);
            }
        }
    }
}
