/*
 * Registers Shiny's background job and notification delegates at startup.
 */
using lanvaNix.Helpers;
using lanvaNix.Services;
using Microsoft.Extensions.DependencyInjection;
using Prism.Mvvm;
using Prism.Unity;
using Shiny;
using Shiny.Jobs;

namespace lanvaNix
{
    public class Startup : Shiny.Prism.PrismStartup
    {
        /// <summary>
        /// Hands the base class the current Prism Unity container extension, so Shiny's
        /// registrations land in the container Prism uses.
        /// </summary>
        public Startup(): base(Prism.Unity.PrismContainerExtension.Current) { }

        /// <summary>
        /// The background refresh job and the delegates of local notifications and pushes.
        /// </summary>
        public override void ConfigureServices(IServiceCollection services)
        {
            // The job's identifier is its type name.
            services.RegisterJob(new JobInfo(typeof(BackgroundRefreshJob), nameof(BackgroundRefreshJob)));
            services.UseNotifications<NotificationDelegate>();
            services.UsePush<AzPushNotificationDelegate>();
        }
    }
}
