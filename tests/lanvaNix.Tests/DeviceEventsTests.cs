/*
 * Checks the app's reactions to device events through PhoneTest: start, sleep and resume, pushes,
 * shortcuts and syncs started from the UI, reading the Shiny managers the host resolves and the
 * backend store. Tests change backend data under the store's SyncRoot lock and then trigger a
 * sync. SomeMinutesPass backdates the last sync so a resume is not skipped as too soon after the
 * login sync.
 */
using Shiny;
using Shiny.Jobs;
using Shiny.Notifications;
using Shiny.Push;
using Xunit;

namespace lanvaNix.Tests;

/// <summary>Background refresh, push, badge, shortcuts and resume, from the phone host.</summary>
public class DeviceEventsTests
{
    /// <summary>The last sync of the user's data was five minutes ago (a sync waits a minute after the last).</summary>
    static void SomeMinutesPass() =>
        lanvaNix.Helpers.Settings.LastCourierSync = DateTimeOffset.Now.AddMinutes(-5).Ticks;

    [Fact]
    public void TheBackgroundRefreshIsScheduledRunsAndReportsAFailedSync()
    {
        using var phone = new PhoneTest();
        var job = ShinyHost.Resolve<IJobManager>().GetJobs().Single(j => j.Identifier == "BackgroundRefreshJob");
        // LastRunUtc is already set, so the job ran during the app's start.
        Assert.NotNull(job.LastRunUtc);

        phone.LogIn();
        lock (phone.Backend.Store.SyncRoot)
            phone.Backend.Store.FindUser("51f1ac99-898e-46d3-9cd9-b6639addb1bf", "SEL-1001").Clave = "cambiada";
        SomeMinutesPass();

        phone.Act("resume");
        Assert.Contains(phone.Screen.Events, e => e.Text.StartsWith("Crashes.TrackError") && e.Text.Contains("UserAccount=SEL-1001"));
        // The failure is logged with the account, and the job reports failed.
        Assert.Contains(phone.Screen.Events, e => e.Text == "job BackgroundRefreshJob: failed");
    }

    [Fact]
    public void APushShowsANotificationAndTheTagsFollowTheLogin()
    {
        using var phone = new PhoneTest();
        var push = (PushManager)ShinyHost.Resolve<IPushManager>();
        Assert.Equal(new[] { "selnedor" }, push.RegisteredTags);

        phone.Act("push Su paquete llegó");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "notification" && e.Text == "Aviso: Su paquete llegó");
        phone.Act("push {\"message\":\"uno\",\"alert\":\"dos\"}");
        // A JSON push with an alert field shows the alert, not the message.
        Assert.Contains(phone.Screen.Events, e => e.Kind == "notification" && e.Text == "Aviso: dos");
        phone.Act("push {\"otro\":\"x\"}");
        // Only this push's events count here, so the earlier notifications do not fail it; a JSON
        // push with neither field shows nothing.
        Assert.DoesNotContain(phone.Screen.Events, e => e.Kind == "notification");

        phone.LogIn();
        // Login adds three tags built from the account to the brand tag.
        Assert.Equal(new[] { "selnedor", "USEL-1001", "TSEL-1001", "XSEL-1001" }, push.RegisteredTags);
    }

    [Fact]
    public void TheBadgeFollowsDisponiblesAndDomiciliosAndNewRetenidosGiveANotice()
    {
        using var phone = new PhoneTest();
        phone.LogIn();
        var notifications = (NotificationManager)ShinyHost.Resolve<INotificationManager>();
        // Badge 3 is 2 available plus 1 delivery.
        Assert.Equal(3, notifications.Badge);
        Assert.Single(notifications.Sent, n => n.Message == "Tienes paquetes sin factura, favor realizar la post-alerta.");

        lock (phone.Backend.Store.SyncRoot)
        {
            var user = phone.Backend.Store.FindUser("51f1ac99-898e-46d3-9cd9-b6639addb1bf", "SEL-1001");
            user.Recepciones.Single(r => r.RecepcionID == "SEL-50105").Retenido = true;
            // One more held and one more available reception on the server.
            user.Recepciones.Single(r => r.RecepcionID == "SEL-50106").Disponible = true;
        }
        phone.Menu("Recepciones");
        phone.Tap("[refresh]", "toolbar");

        // After the refresh the badge is 3 available plus 1 delivery, 4, and the rise in held
        // receptions sends the notice a second time.
        Assert.Equal(4, notifications.Badge);
        Assert.Equal(2, notifications.Sent.Count(n => n.Message == "Tienes paquetes sin factura, favor realizar la post-alerta."));
    }

    [Fact]
    public void ShortcutsOpenTheirPagesAndThoseOfPackagesOnlyWhenSignedIn()
    {
        using var phone = new PhoneTest();
        phone.Act("shortcut ShowRecepcionesAction");
        phone.Act("shortcut ShowPreAlertaAction");
        // Before login the package shortcuts land on the login page, while Calculadora and Rastreo
        // open for anyone.
        Assert.True(phone.Screen.Shows("Iniciar Sesión"), phone.Screen.Text);
        Assert.Equal("Calculadora", phone.Act("shortcut ShowCalcultadoraAction").Title);
        Assert.Equal("Rastreo", phone.Act("shortcut ShowRastreoAction").Title);

        phone.Act("back");
        phone.Act("back");
        phone.LogIn();
        Assert.Equal("Recepciones", phone.Act("shortcut ShowRecepcionesAction").Title);
        Assert.Equal("Pre-Alerta", phone.Act("shortcut ShowPreAlertaAction").Title);
    }

    [Fact]
    public void ResumeReappliesTheThemeSyncsAndOffersANewerBuild()
    {
        using var phone = new PhoneTest();
        phone.LogIn();
        lock (phone.Backend.Store.SyncRoot)
        {
            var empresa = phone.Backend.Store.FindCompany("51f1ac99-898e-46d3-9cd9-b6639addb1bf").Empresa;
            empresa.Instagram = "2";
            empresa.TelefonoVentas = string.Empty;
        }

        phone.Act("sleep");
        // Set while the app sleeps, the dark theme must be reapplied on resume, giving the status
        // bar light text.
        lanvaNix.Helpers.Settings.ThemeOption = lanvaNix.Helpers.Theme.Dark;
        SomeMinutesPass();
        phone.Act("resume");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "statusbar" && e.Text.EndsWith("light text"));
        Assert.Contains(phone.Screen.Events, e => e.Text == "job BackgroundRefreshJob: ok");
        Assert.DoesNotContain(phone.Screen.Events, e => e.Kind == "toast");

        // The toast offering a newer build appears only on this second resume, not on the first
        // one that ran the sync; the chat item is hidden as well.
        phone.Act("resume");
        var toast = phone.Screen.Events.Single(e => e.Kind == "toast");
        Assert.Equal("Existe una nueva versión disponible, favor actualizar lo antes posible.", toast.Text);
        Assert.False(phone.Screen.Shows("[chat]"), phone.Screen.Text);
        phone.Answer("Actualizar");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://play.google.com/store/apps/details?id=com.lordanor.selnedor");
    }
}
