// Stand-in for Shiny: the startup's registrations go into the container Prism uses (one Unity container),
// jobs really run the registered IJob, notifications and pushes go through the phone host (StandIn.Phone).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Prism.Ioc;
using Prism.Unity;
using Shiny.Jobs;
using Shiny.Notifications;
using Shiny.Push;
using StandIn;

namespace Shiny
{
    /// <summary>
    /// Imitates Shiny's startup, jobs, notifications and push. Init copies the startup's service
    /// registrations into one Prism container and schedules each JobInfo registered as an instance;
    /// after that, Resolve serves every manager from that container, and it throws until Init has
    /// run. Jobs run on in-process timers posted to the phone host's main context, while
    /// notifications, badges and push tags are only shown through Phone.Show.
    /// </summary>
    public enum AccessState { Unknown, Available, Restricted, Denied, NotSupported, NotSetup, Disabled }

    public interface IShinyStartup
    {
        void ConfigureServices(IServiceCollection services);
    }

    public abstract class ShinyStartup : IShinyStartup
    {
        public abstract void ConfigureServices(IServiceCollection services);
    }

    public static class ShinyHost
    {
        static IContainerExtension container;

        /// <summary>Registers Shiny's managers and the startup's services in the startup's container.</summary>
        public static void Init(IShinyStartup startup)
        {
            container = (startup as Prism.PrismStartup)?.Container ?? PrismContainerExtension.Current;
            var services = new ServiceCollection();
            services.AddSingleton<IJobManager, JobManager>();
            services.AddSingleton<INotificationManager, NotificationManager>();
            services.AddSingleton<IPushManager, PushManager>();
            startup.ConfigureServices(services);

            var provider = new ContainerServiceProvider(container);
            foreach (var service in services)
            {
                if (service.ImplementationInstance != null)
                    container.RegisterInstance(service.ServiceType, service.ImplementationInstance);
                else if (service.ImplementationFactory != null && service.Lifetime == ServiceLifetime.Singleton)
                    container.RegisterSingleton(service.ServiceType, _ => service.ImplementationFactory(provider));
                else if (service.ImplementationFactory != null)
                    container.Register(service.ServiceType, _ => service.ImplementationFactory(provider));
                else if (service.Lifetime == ServiceLifetime.Singleton)
                    container.RegisterSingleton(service.ServiceType, service.ImplementationType);
                else
                    container.Register(service.ServiceType, service.ImplementationType);
            }

            foreach (var job in services.Select(s => s.ImplementationInstance).OfType<JobInfo>())
                Resolve<IJobManager>().Schedule(job);
        }

        public static T Resolve<T>() => (T)Resolve(typeof(T));

        public static object Resolve(Type type)
        {
            if (container == null) throw new InvalidOperationException("ShinyHost.Init has not been called.");
            return container.Resolve(type);
        }

        sealed class ContainerServiceProvider : IServiceProvider
        {
            readonly IContainerProvider container;
            public ContainerServiceProvider(IContainerProvider container) => this.container = container;
            public object GetService(Type serviceType) => container.Resolve(serviceType);
        }
    }

    public static class ShinyServiceCollectionExtensions
    {
        public static IServiceCollection UseNotifications<TDelegate>(this IServiceCollection services) where TDelegate : class, INotificationDelegate =>
            services.AddSingleton<INotificationDelegate, TDelegate>();

        public static IServiceCollection UsePush<TDelegate>(this IServiceCollection services) where TDelegate : class, IPushDelegate =>
            services.AddSingleton<IPushDelegate, TDelegate>();

        /// <summary>The job is scheduled when ShinyHost.Init ends.</summary>
        public static IServiceCollection RegisterJob(this IServiceCollection services, JobInfo jobInfo) =>
            services.AddSingleton(jobInfo);
    }
}

namespace Shiny.Prism
{
    public abstract class PrismStartup : ShinyStartup
    {
        protected PrismStartup(IContainerExtension container) => Container = container;

        public IContainerExtension Container { get; }
    }
}

namespace Shiny.Jobs
{
    public enum InternetAccess { None, Any, Unmetered }

    public class JobInfo
    {
        public JobInfo(Type jobType, string identifier = null)
        {
            Type = jobType;
            Identifier = identifier ?? jobType.FullName;
        }

        public Type Type { get; }
        public string Identifier { get; }
        public bool BatteryNotLow { get; set; }
        public bool DeviceCharging { get; set; }
        public InternetAccess RequiredInternetAccess { get; set; }
        public bool Repeat { get; set; } = true;
        public TimeSpan? PeriodicTime { get; set; }
        public bool RunOnForeground { get; set; }
        public DateTime? LastRunUtc { get; set; }
    }

    public interface IJob
    {
        Task<bool> Run(JobInfo jobInfo, CancellationToken cancelToken);
    }

    public class JobRunResult
    {
        public JobRunResult(JobInfo job, bool success, Exception exception = null)
        {
            Job = job;
            Success = success;
            Exception = exception;
        }

        public JobInfo Job { get; }
        public bool Success { get; }
        public Exception Exception { get; }
    }

    public interface IJobManager
    {
        Task<AccessState> RequestAccess();
        Task Schedule(JobInfo jobInfo);
        Task<JobRunResult> Run(string jobIdentifier, CancellationToken cancelToken = default);
        IEnumerable<JobInfo> GetJobs();
    }

    /// <summary>Runs the job of an identifier on the app's main thread; repeating jobs also run every PeriodicTime.</summary>
    public class JobManager : IJobManager
    {
        readonly Dictionary<string, (JobInfo Info, Timer Timer)> jobs = new Dictionary<string, (JobInfo, Timer)>();

        /// <summary>
        /// In this stub access is always Available, and the platform is never asked.
        /// </summary>
        public Task<AccessState> RequestAccess() => Task.FromResult(AccessState.Available);

        public IEnumerable<JobInfo> GetJobs() { lock (jobs) return jobs.Values.Select(j => j.Info).ToList(); }

        public Task Schedule(JobInfo jobInfo)
        {
            lock (jobs)
            {
                if (jobs.TryGetValue(jobInfo.Identifier, out var old)) old.Timer?.Dispose();
                Timer timer = null;
                // A repeating job runs on an in-process Timer every PeriodicTime, first firing one
                // period after Schedule, rather than through the platform's background scheduler.
                // A job without a positive PeriodicTime is stored but runs only when Run is
                // called.
                if (jobInfo.Repeat && jobInfo.PeriodicTime > TimeSpan.Zero)
                {
                    var context = Phone.MainContext;
                    var period = jobInfo.PeriodicTime.Value;
                    timer = new Timer(_ =>
                    {
                        if (context == null) _ = Run(jobInfo.Identifier);
                        else context.Post(__ => _ = Run(jobInfo.Identifier), null);
                    }, null, period, period);
                }
                jobs[jobInfo.Identifier] = (jobInfo, timer);
            }
            return Task.CompletedTask;
        }

        public async Task<JobRunResult> Run(string jobIdentifier, CancellationToken cancelToken = default)
        {
            JobInfo info;
            lock (jobs)
            {
                if (!jobs.TryGetValue(jobIdentifier, out var job)) throw new ArgumentException("No job registered as " + jobIdentifier);
                info = job.Info;
            }
            var instance = (IJob)ShinyHost.Resolve(info.Type);
            try
            {
                var success = await instance.Run(info, cancelToken);
                info.LastRunUtc = DateTime.UtcNow;
                Phone.Show("log", $"job {jobIdentifier}: {(success ? "ok" : "failed")}");
                return new JobRunResult(info, success);
            }
            catch (Exception ex)
            {
                Phone.Show("log", $"job {jobIdentifier}: {ex.Message}");
                return new JobRunResult(info, false, ex);
            }
        }
    }
}

namespace Shiny.Notifications
{
    public class Notification
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }

    public class NotificationResponse
    {
        public Notification Notification { get; set; }
    }

    public interface INotificationDelegate
    {
        Task OnEntry(NotificationResponse response);
        Task OnReceived(Notification notification);
    }

    public interface INotificationManager
    {
        int Badge { get; set; }
        Task<AccessState> RequestAccess();
        Task Send(Notification notification);
    }

    public static class NotificationManagerExtensions
    {
        public static Task Send(this INotificationManager manager, string title, string message) =>
            manager.Send(new Notification { Title = title, Message = message });
    }

    /// <summary>Shows each notification and badge change through the phone host.</summary>
    public class NotificationManager : INotificationManager
    {
        int badge;
        int lastId;

        public List<Notification> Sent { get; } = new List<Notification>();

        public int Badge
        {
            get => badge;
            set
            {
                if (badge == value) return;
                badge = value;
                Phone.Show("badge", value.ToString());
            }
        }

        /// <summary>
        /// Always Available here, and no permission prompt is shown as it would be on a device.
        /// </summary>
        public Task<AccessState> RequestAccess() => Task.FromResult(AccessState.Available);

        public Task Send(Notification notification)
        {
            notification.Id = ++lastId;
            Sent.Add(notification);
            // Nothing reaches the operating system; the notification is only kept in Sent and
            // shown through the phone host.
            Phone.Show("notification", $"{notification.Title}: {notification.Message}");
            return Task.CompletedTask;
        }
    }
}

namespace Shiny.Push
{
    public class PushAccessState
    {
        public PushAccessState(AccessState status, string registrationToken)
        {
            Status = status;
            RegistrationToken = registrationToken;
        }

        public AccessState Status { get; }
        public string RegistrationToken { get; }
    }

    public class PushEntryArgs
    {
        public IDictionary<string, string> Data { get; set; }
    }

    public interface IPushDelegate
    {
        Task OnEntry(PushEntryArgs args);
        Task OnReceived(IDictionary<string, string> data);
        Task OnTokenChanged(string token);
    }

    public interface IPushManager
    {
        string[] RegisteredTags { get; }
        Task<PushAccessState> RequestAccess();
        Task<bool> TrySetTags(params string[] tags);
    }

    /// <summary>Keeps the device's tags; the phone host delivers a push to the registered delegate with Receive.</summary>
    public class PushManager : IPushManager
    {
        /// <summary>
        /// This is a random value made once per manager rather than a platform registration token.
        /// </summary>
        readonly string token = Guid.NewGuid().ToString("N");

        public string[] RegisteredTags { get; private set; } = new string[0];

        public async Task<PushAccessState> RequestAccess()
        {
            await ShinyHost.Resolve<IPushDelegate>().OnTokenChanged(token);
            return new PushAccessState(AccessState.Available, token);
        }

        public Task<bool> TrySetTags(params string[] tags)
        {
            RegisteredTags = tags ?? new string[0];
            Phone.Show("log", "push tags: " + string.Join(", ", RegisteredTags));
            return Task.FromResult(true);
        }

        public Task Receive(IDictionary<string, string> data) => ShinyHost.Resolve<IPushDelegate>().OnReceived(data);
    }
}
