/*
 * Persists app settings as key/value pairs in Xamarin.Essentials Preferences, each keyed by its
 * own property name through nameof, so renaming a property leaves its stored value behind under
 * the old key. Getters return a default when nothing is stored, and setters write straight
 * through. The theme is stored as an int and sync times as tick counts. HasDefaultThemeOption uses
 * the OS version to decide whether the platform default theme is offered.
 */
using System;
using Xamarin.Essentials;

namespace lanvaNix.Helpers
{
    public static class Settings
    {
        public static Theme ThemeOption
        {
            // On OS versions below the threshold, the fallback becomes Light instead of Default;
            // any stored value still overrides it.
            get => (Theme)Preferences.Get(nameof(ThemeOption), (int)(HasDefaultThemeOption ? Theme.Default : Theme.Light));
            set => Preferences.Set(nameof(ThemeOption), (int)value);
        }

        public static int LoginVersion
        {
            get => Preferences.Get(nameof(LoginVersion), 0);
            set => Preferences.Set(nameof(LoginVersion), value);
        }

        public static bool IsLogged
        {
            get => Preferences.Get(nameof(IsLogged), false);
            set => Preferences.Set(nameof(IsLogged), value);
        }

        public static long LastDataSync
        {
            // The fallback is recomputed on every read, so until a value is set it moves with the
            // clock and always sits ten days behind now.
            get => Preferences.Get(nameof(LastDataSync),
                DateTimeOffset.Now.AddDays(-10).Ticks); //Makes sure LastSync will trigger at first call
            set => Preferences.Set(nameof(LastDataSync), value);
        }

        public static long LastCourierSync
        {
            get => Preferences.Get(nameof(LastCourierSync),
                DateTimeOffset.Now.AddDays(-10).Ticks); //Makes sure LastSync will trigger at first call
            set => Preferences.Set(nameof(LastCourierSync), value);
        }

        /// <summary>
        /// The calculator starts at 1 pound and, below, a FOB value of 10 until the user stores
        /// other values.
        /// </summary>
        public static double CalculadoraLibras
        {
            get => Preferences.Get(nameof(CalculadoraLibras), 1d);
            set => Preferences.Set(nameof(CalculadoraLibras), value);
        }

        public static double CalculadoraValorFOB
        {
            get => Preferences.Get(nameof(CalculadoraValorFOB), 10d);
            set => Preferences.Set(nameof(CalculadoraValorFOB), value);
        }

        public static string LastTracking
        {
            get => Preferences.Get(nameof(LastTracking), string.Empty);
            set => Preferences.Set(nameof(LastTracking), value);
        }

        public static string LastNavigation
        {
            get => Preferences.Get(nameof(LastNavigation), string.Empty);
            set => Preferences.Set(nameof(LastNavigation), value);
        }

        /// <summary>
        /// Base of the courier web service URLs (SyncService).
        /// </summary>
        public static string BackendUrl
        {
            get => Preferences.Get(nameof(BackendUrl), "https://backend.example/api");
            set => Preferences.Set(nameof(BackendUrl), value);
        }

        /// <summary>
        /// Connection string of the blob storage that keeps invoices and profile photos.
        /// </summary>
        public static string BlobConnectionString
        {
            get => Preferences.Get(nameof(BlobConnectionString), "DefaultEndpointsProtocol=https;AccountName=<storage-account-name>;AccountKey=<storage-account-key>;EndpointSuffix=core.windows.net");
            set => Preferences.Set(nameof(BlobConnectionString), value);
        }

        public static bool HasDefaultThemeOption
        {
            get
            {
                // Version 13.0 applies to any platform not matched below, such as iOS; UWP needs
                // build 10.0.17763.1 and Android needs 10.0.
                var thresholdVersion = new Version(13, 0);

                if (DeviceInfo.Platform == DevicePlatform.UWP)
                    thresholdVersion = new Version(10, 0, 17763, 1);
                else if (DeviceInfo.Platform == DevicePlatform.Android)
                    thresholdVersion = new Version(10, 0);

                // Example: Android 9.0 compares below 10.0, so this returns false and ThemeOption
                // falls back to Light.
                return DeviceInfo.Version >= thresholdVersion;
            }
        }
    }
}
