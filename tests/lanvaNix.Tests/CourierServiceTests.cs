/*
 * Exercises CourierService without any UI against a TestBackend started for each test.
 * InitializeAsync points the static storage folders and backend URL at a new temp folder and that
 * backend, resets the Prism container and starts Shiny with no services, then builds the service,
 * so each test starts from empty data. Parallel runs are disabled for the whole assembly because
 * every test class writes these same static settings.
 */
using lanvaNix.Helpers;
using lanvaNix.Models;
using lanvaNix.Services;
using lanvaNix.Themes;
using Prism.Events;
using Prism.Unity;
using Shiny;
using Shiny.Notifications;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lanvaNix.Tests;

/// <summary>CourierService as the app joins it: real SyncService, the Realm stand-in and the backend stand-in.</summary>
public sealed class CourierServiceTests : IAsyncLifetime
{
    /// <summary>
    /// xUnit creates a new instance per test, so each test gets its own fresh data folder.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory("lanvaNix-tests-").FullName;
    readonly SelnedorAppInfo appInfo = new();
    /// <summary>
    /// Kept as the concrete type so tests can read the badge and the notices the service sends.
    /// </summary>
    readonly NotificationManager notifications = new();
    TestBackend backend;
    CourierService service;

    public async Task InitializeAsync()
    {
        backend = await TestBackend.StartAsync();
        StandIn.Phone.DataFolder = data;
        Realms.InteropConfig.DefaultStorageFolder = data;
        Settings.BackendUrl = backend.ApiUrl;
        // The reset and an empty startup keep registrations and Shiny services from earlier tests
        // out of this one.
        PrismContainerExtension.Reset();
        ShinyHost.Init(new NoServices());
        service = new CourierService(new SyncService(appInfo), appInfo, new EventAggregator(), notifications);
    }

    public async Task DisposeAsync() => await backend.DisposeAsync();

    sealed class NoServices : ShinyStartup
    {
        public override void ConfigureServices(Microsoft.Extensions.DependencyInjection.IServiceCollection services) { }
    }

    /// <summary>
    /// Same order as a sign-in: check the credentials, record the session, then force a sync, since
    /// the test has usually synced just before.
    /// </summary>
    async Task LogInAsync(string cuenta = "SEL-1001", string clave = "clave123")
    {
        var result = await service.LoginAsync(cuenta, clave);
        service.SetLoggedIn(cuenta, clave, result);
        await service.SyncDataAsync(forceRefresh: true);
    }

    [Fact]
    public async Task SyncFillsTheCompanyData()
    {
        // Without a login only the company data is synced.
        await service.SyncDataAsync();

        var empresa = service.GetEmpresa();
        Assert.Equal("Selnedor Courier", empresa.Nombre);
        Assert.Equal("https://www.selnedor.example/registro", empresa.RegisterURL);
        Assert.Equal(300, empresa.MinDistanceToNotify);
        Assert.Equal(3, service.GetSucursales().Count);
        // The server lists banners newest last; the app shows them in reverse.
        Assert.Equal(new[] { "sel-ban-2", "sel-ban-1" }, service.GetBanners().Select(b => b.RegistroID));
        Assert.Equal(new[] { "sel-not-1", "sel-not-2", "sel-not-3" }, service.GetNoticias().Select(n => n.RegistroID));
        Assert.Equal(3, service.GetPreguntas().Count);
        Assert.Equal(3, service.GetServicios().Count);
        Assert.Equal(2, service.GetProductos().Count);
        Assert.True(service.SysInfo.HasDelivery);
        Assert.False(service.SysInfo.IsLogged);
    }

    [Fact]
    public async Task LoginAndSyncFillTheUsersReceptionsAndCounters()
    {
        await service.SyncDataAsync();
        await LogInAsync();

        var info = service.SysInfo;
        Assert.True(info.IsLogged);
        Assert.Equal("8", info.Recepciones);
        Assert.Equal("2", info.Disponibles);
        Assert.Equal("2", info.Retenidos);
        Assert.Equal("1", info.Domicilios);
        // The badge is available plus deliveries, 2 + 1 = 3; held receptions are not counted.
        Assert.Equal(3, notifications.Badge);
        Assert.False(string.IsNullOrEmpty(info.UserSucursal));
        Assert.NotEqual("PIA", info.UserSucursal);

        var recepcion = service.GetRecepciones().Single(r => r.RecepcionID == "SEL-50102");
        Assert.Equal(2, recepcion.Paquetes.Count());
        Assert.All(recepcion.Paquetes, p => Assert.NotEmpty(p.Historia));
        // Both sides are sorted, so the check ignores the order in which receptions come.
        Assert.Equal(new[] { "SEL-50107", "SEL-50104" }.OrderBy(x => x), service.GetDisponibles().Select(r => r.RecepcionID).OrderBy(x => x));
        Assert.Equal("SEL-50108", service.GetDomicilios().Single().RecepcionID);
        Assert.Equal(2, service.GetRetenidos().Count);
        // A change in the number of receptions without invoice gives its notice.
        Assert.Contains(notifications.Sent, n => n.Message.Contains("paquetes sin factura"));
    }

    [Fact]
    public async Task ASecondSyncRemovesWhatTheBackendNoLongerHas()
    {
        await service.SyncDataAsync();
        await LogInAsync();
        Assert.Equal(3, service.GetNoticias().Count);

        var company = backend.Store.FindCompany(appInfo.EmpresaID);
        // Store edits are made under SyncRoot so they do not run alongside the backend's handling
        // of requests.
        lock (backend.Store.SyncRoot)
        {
            company.Noticias.RemoveAll(n => n.RegistroID == "sel-not-2");
            backend.Store.FindUser(appInfo.EmpresaID, "SEL-1001").Recepciones.RemoveAll(r => r.RecepcionID == "SEL-50102");
        }
        await service.SyncDataAsync(forceRefresh: true);

        Assert.DoesNotContain(service.GetNoticias(), n => n.RegistroID == "sel-not-2");
        Assert.DoesNotContain(service.GetRecepciones(), r => r.RecepcionID == "SEL-50102");
        // One of the eight receptions is gone, so the counter falls to 7.
        Assert.Equal("7", service.SysInfo.Recepciones);
    }
}
