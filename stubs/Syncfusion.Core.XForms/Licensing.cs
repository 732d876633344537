// Stand-in for Syncfusion.Licensing (SyncfusionLicenseProvider): no key is valid here, so a registered key
// never passes. As the vendor's unlicensed controls do, the first Syncfusion control made in the process
// reports the missing licence once, as a line on the phone, and every control goes on working.
using System.Threading;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        static int reported;

        public static void RegisterLicense(string licenseKey) { }

        /// <summary>Each control's constructor calls this; only the first call in the process reports.</summary>
        internal static void CheckLicense()
        {
            if (Interlocked.Exchange(ref reported, 1) == 0)
                StandIn.Phone.Show("licence", "Syncfusion: no valid licence key is registered for these controls; they keep working, unlicensed.");
        }
    }
}
