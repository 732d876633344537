// Stand-in for Syncfusion.Licensing (SyncfusionLicenseProvider): records the registered key and
// validates nothing.
using System.Collections.Generic;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        static readonly List<string> keys = new List<string>();

        /// <summary>The keys registered so far, oldest first.</summary>
        public static IReadOnlyList<string> RegisteredKeys => keys;

        /// <summary>The last key registered, or null.</summary>
        public static string LicenseKey => keys.Count == 0 ? null : keys[keys.Count - 1];

        public static void RegisterLicense(string licenseKey) => keys.Add(licenseKey);
    }
}
