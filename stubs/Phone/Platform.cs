// Stand-in for what the Android head and its renderer give Xamarin.Forms and the app: the platform
// services (main thread, timers, sizes, theme), the system resources, and the app's device services
// (status bar, driving directions) registered by the platform initializer.
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using lanvaNix.Interfaces;
using lanvaNix.Services;
using Prism;
using Prism.Ioc;
using StandIn;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone;

sealed class HostPlatformServices : IPlatformServices
{
    readonly MainLoop loop;

    public HostPlatformServices(MainLoop loop) => this.loop = loop;

    public OSAppTheme SystemTheme { get; set; } = OSAppTheme.Light;

    public bool IsInvokeRequired => Environment.CurrentManagedThreadId != loop.ThreadId;
    public string RuntimePlatform => Device.Android;
    public OSAppTheme RequestedTheme => SystemTheme;

    public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
    public Ticker CreateTicker() => new StillTicker();
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
    public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
    public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Medium => 16, NamedSize.Large => 20,
        NamedSize.Title => 24, NamedSize.Header => 14, NamedSize.Caption => 12, _ => 14
    };

    public Color GetNamedColor(string name) => Color.Default;
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
    public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore(Path.Combine(StandIn.Phone.DataFolder, "store"));
    public void OpenUriAction(Uri uri) => StandIn.Phone.Show("url", uri.ToString());
    public void QuitApplication() => StandIn.Phone.Show("log", "quit");
    /// <summary>
    /// Every view measures 100 by 20 whatever the constraints, where the Android platform measures
    /// the native view of the element.
    /// </summary>
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

    public void StartTimer(TimeSpan interval, Func<bool> callback)
    {
        Timer timer = null;
        timer = new Timer(_ => loop.Post(__ => { if (!callback()) timer.Dispose(); }, null), null, interval, interval);
    }

    /// <summary>No drawing, so animations do not tick.</summary>
    sealed class StillTicker : Ticker
    {
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }
}

/// <summary>The app's private storage (Xamarin.Forms keeps its image cache there), a folder of the data folder.</summary>
sealed class AppStore : IIsolatedStorageFile
{
    readonly string root;

    public AppStore(string root) => Directory.CreateDirectory(this.root = root);

    string Full(string path) => Path.Combine(root, path);

    public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
    public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
    public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
    public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
    public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
    public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
}

sealed class SystemResources : ISystemResourcesProvider
{
    /// <summary>
    /// Returns an empty dictionary, so the Device.Styles keys such as BodyStyle or TitleStyle find
    /// nothing here, while the Android platform fills them with its own styles.
    /// </summary>
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();
}

sealed class HostEnvironment : IEnvironment
{
    public void SetStatusBarColor(System.Drawing.Color color, bool darkStatusBarTint)
    {
        StandIn.Phone.Show("statusbar", $"#{color.R:X2}{color.G:X2}{color.B:X2}{(darkStatusBarTint ? " dark text" : " light text")}");
    }
}

sealed class DrivingDirections : IDrivingDirectionsService
{
    public bool IsWazeAvailable => true;
    public bool IsGoogleMapsAvailable => true;

    public void NavigateWithWazeTo(double latTo, double longTo) =>
        StandIn.Phone.Show("url", FormattableString.Invariant($"https://waze.com/ul?ll={latTo},{longTo}&navigate=yes"));

    public void NavigateWithGoogleMapsTo(double latTo, double longTo) =>
        StandIn.Phone.Show("url", FormattableString.Invariant($"https://www.google.com/maps/dir/?api=1&destination={latTo},{longTo}&travelmode=driving"));

    public void OpenRoadAssitanceApp(string id) => StandIn.Phone.Show("url", "https://play.google.com/store/apps/details?id=" + id);
}

/// <summary>What the phone head registers before the app registers its own types.</summary>
sealed class HostInitializer : IPlatformInitializer
{
    readonly IAppInfo appInfo;
    readonly HostEnvironment environment;

    public HostInitializer(IAppInfo appInfo, HostEnvironment environment)
    {
        this.appInfo = appInfo;
        this.environment = environment;
    }

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterInstance(appInfo);
        containerRegistry.RegisterInstance<IEnvironment>(environment);
        containerRegistry.RegisterInstance<IDrivingDirectionsService>(new DrivingDirections());
    }
}
