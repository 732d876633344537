/*
 * Runs one data sync through the injected service as a Shiny background job and returns true when
 * it completes or false when it throws. Exceptions are reported to App Center and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Shiny.Jobs;
using Shiny.Notifications;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;

namespace lanvaNix.Services
{
    [Preserve(AllMembers = true)]
    public class BackgroundRefreshJob : IJob
    {
        private readonly LanvaNixService courierService;

        public BackgroundRefreshJob(LanvaNixService courierService)
        {
            this.courierService = courierService;
        }

        public async Task<bool> Run(JobInfo jobInfo, CancellationToken cancelToken)
        {
            try
            {
                await courierService.SyncDataAsync(false);
            }
            catch (Exception ex)
            {
                // The user account is attached to the error report only when the service exists
                // and reports a logged-in session; otherwise the error is sent with no properties.
                if (courierService != null && courierService.SysInfo.IsLogged)
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "UserAccount", courierService.SysInfo.UserAccount } });
                else
                    Crashes.TrackError(ex, null);

                return false;
            }

            return true;
        }
    }
}
