/*
 * Drives the whole app through a fresh PhoneTest per test, disposed by using. Tap, Type, Answer,
 * Menu and Act send input, and each check reads phone.Screen (title, visible text, open dialogs,
 * events, numbered items) or the host's and backend's records. LogIn with no arguments signs in as
 * SEL-1001, the account row the menu later shows. Passing phone.Screen.Text as the message makes a
 * failed Shows print what was on screen.
 */
using Xunit;

namespace lanvaNix.Tests;

/// <summary>Start, login, main page and menu, from the phone host.</summary>
public class AppStartTests
{
    [Fact]
    public void StartSyncsTheCompanyAndShowsTheLoginThenTheMainPageOnceSignedIn()
    {
        using var phone = new PhoneTest();

        Assert.True(phone.Screen.Shows("Iniciar Sesión"), phone.Screen.Text);
        Assert.True(phone.Screen.Shows("logo_selnedor.png"), phone.Screen.Text);
        // The host's event log must show the background refresh job succeeding at start, which is
        // how this test sees the company sync.
        Assert.Contains(phone.Host.AllEvents, e => e.Text.Contains("job BackgroundRefreshJob: ok"));

        phone.LogIn();
        // Restarting checks that the session outlives the app: the second start must land on
        // Inicio with the synced news, not on the login.
        phone.Restart();

        Assert.Equal("Inicio", phone.Screen.Title);
        Assert.True(phone.Screen.Shows("Horario especial de fin de año"), phone.Screen.Text);
        Assert.DoesNotContain(phone.Host.AllEvents, e => e.Kind == "crash" || e.Kind == "navigation failed");
    }

    [Fact]
    public void LoginChecksTheAccountAndPassword()
    {
        using var phone = new PhoneTest();

        // With both fields empty the login is refused with the missing-fields alert;
        // Dialogs.Single also requires that exactly one dialog is open.
        phone.Tap("Iniciar Sesión", "button");
        Assert.Contains("Debe especificar un número de cuenta y clave, favor revisar.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        // A filled but wrong password gets its own alert, distinct from the empty-fields one.
        phone.LogIn(clave: "equivocada");
        Assert.Contains("Número de cuenta o clave erronea, favor revisar.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        phone.LogIn();
        Assert.Equal("Inicio", phone.Screen.Title);
        phone.Act("menu");
        Assert.True(phone.Screen.Shows("María Fernández"), phone.Screen.Text);
    }

    [Fact]
    public void GuestLoginRememberPasswordAndCreateAccount()
    {
        using var phone = new PhoneTest();

        // An address that fails validation gives an alert, and the prompt must then be opened
        // again.
        phone.Tap("Recordar Contraseña", "button");
        Assert.Contains("Recordar Contraseña", phone.Screen.Dialogs.Single());
        phone.Answer("no-es-un-correo");
        Assert.Contains("El correo registrado no parece ser válido", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");
        // The account the request carries comes from the Usuario field, as the store check below
        // shows.
        phone.Type("Usuario", "SEL-1002");
        phone.Tap("Recordar Contraseña", "button");
        phone.Answer("carlos@correo.example");
        Assert.Contains("Solicitud enviada con éxito", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");
        Assert.Contains(phone.Backend.Store.RememberPasswordRequests, r => r.Email == "carlos@correo.example" && r.Account == "SEL-1002");

        // The link opened is the company's RegisterURL, the same value CourierServiceTests reads
        // after a sync.
        phone.Tap("Solicitar Cuenta", "button");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://www.selnedor.example/registro");

        // Inicio enters as a guest: the menu keeps public pages such as Calculadora and Sucursales
        // but hides the account pages.
        phone.Tap("Inicio", "button");
        Assert.Equal("Inicio", phone.Screen.Title);
        phone.Act("menu");
        Assert.True(phone.Screen.Shows("Calculadora") && phone.Screen.Shows("Sucursales"), phone.Screen.Text);
        Assert.False(phone.Screen.Shows("Disponibles") || phone.Screen.Shows("Recepciones"), phone.Screen.Text);
    }

    [Fact]
    public void CreateAccountWithoutRegisterUrlGivesItsAlert()
    {
        using var phone = new PhoneTest(brand: "Prinelio");

        phone.Tap("Solicitar Cuenta", "button");
        Assert.Contains("No es posible completar esta función en este momento", phone.Screen.Dialogs.Single());
    }

    [Fact]
    public void MainPageShowsBannersNewsAndCountersAndOpensANews()
    {
        using var phone = new PhoneTest();
        phone.LogIn();

        var screen = phone.Screen;
        Assert.True(screen.Shows("banners/express.jpg") && screen.Shows("banners/navidad.jpg"), screen.Text);
        // Number gives an item's position, so these comparisons fix the order in which the three
        // news appear.
        Assert.True(screen.Number("Horario especial") < screen.Number("Black Friday") && screen.Number("Black Friday") < screen.Number("Nueva sucursal"), screen.Text);
        // The four counters carry the numbers CourierServiceTests gets for SEL-1001 (8 receptions,
        // 2 available, 2 held, 1 delivery); tapping the check counter opens Disponibles.
        Assert.True(screen.Shows("[FACubes] 8") && screen.Shows("[FACheck] 2") && screen.Shows("[FAMotorcycle] 1") && screen.Shows("[FAExclamation] 2"), screen.Text);

        phone.Tap("[FACheck] 2");
        Assert.Equal("Disponibles", phone.Screen.Title);
        phone.Act("back");

        phone.Tap("Horario especial");
        Assert.Equal("Detalle Noticia", phone.Screen.Title);
        phone.Tap("Ver Más...", "button");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text.StartsWith("https://"));
    }

    [Fact]
    public void MenuFollowsTheSessionNavigatesAndOffersItsOptions()
    {
        using var phone = new PhoneTest(location: (18.4719, -69.9396));
        phone.LogIn();

        phone.Act("menu");
        var menu = phone.Screen;
        // Menu rows carry their counters, and this brand has no Estado de Cuenta, which the
        // Prinelio brand shows in InformationPagesTests.
        Assert.True(menu.Shows("Disponibles 2") && menu.Shows("Recepciones 8") && menu.Shows("Post-Alerta 2") && menu.Shows("Consulta Histórica"), menu.Text);
        Assert.False(menu.Shows("Estado de Cuenta"), menu.Text);

        // The item at the Inicio row's number must be an empty row, a separator, and tapping it
        // must open no dialog.
        var separator = menu.Items[menu.Number("Inicio", "row")];
        Assert.Equal(("row", "(empty)"), (separator.Kind, separator.Text));
        phone.Act($"tap {separator.Number}");
        Assert.Empty(phone.Screen.Dialogs);

        phone.Tap("Sucursales", "row");
        Assert.Equal("Sucursales", phone.Screen.Title);
        // After leaving Sucursales through the menu, the flyout's list, found by walking its
        // logical tree, must keep exactly one selected item.
        phone.Menu("Inicio");
        var master = ((Xamarin.Forms.FlyoutPage)Xamarin.Forms.Application.Current.MainPage).Flyout;
        Assert.Single(Tree(master).OfType<Syncfusion.ListView.XForms.SfListView>().Single().SelectedItems);

        phone.Act("menu");
        phone.Tap("SEL-1001", "row");
        Assert.Contains("Ver Carnet", phone.Screen.Dialogs.Single());
        // The theme entry names the current setting; each choice sets the window background
        // resource, and the entry then reads Dark.
        phone.Answer("Cambiar Tema Visual - (Sistema)");
        phone.Answer("Activar Dark-Mode");
        Assert.Equal(Xamarin.Forms.Color.FromHex("#1E2222"), Xamarin.Forms.Application.Current.Resources["WindowBackgroundColor"]);
        phone.Act("menu");
        phone.Tap("SEL-1001", "row");
        phone.Answer("Cambiar Tema Visual - (Dark)");
        phone.Answer("Activar Light-Mode");
        Assert.Equal(Xamarin.Forms.Color.FromHex("#F5F5F5"), Xamarin.Forms.Application.Current.Resources["WindowBackgroundColor"]);

        phone.Act("menu");
        phone.Tap("SEL-1001", "row");
        phone.Answer("Cerrar Sesión");
        Assert.True(phone.Screen.Shows("Iniciar Sesión"), phone.Screen.Text);
        // After logout the Recepciones shortcut no longer opens that page, and the push tags fall
        // back to the brand tag alone, dropping those DeviceEventsTests sees added at login.
        Assert.NotEqual("Recepciones", phone.Act("shortcut ShowRecepcionesAction").Title);
        Assert.Equal("selnedor", string.Join(",", ((Shiny.Push.PushManager)Shiny.ShinyHost.Resolve<Shiny.Push.IPushManager>()).RegisteredTags));
    }

    /// <summary>
    /// Pre-order walk: the element itself, then the tree of each logical child in turn.
    /// </summary>
    static IEnumerable<Xamarin.Forms.Element> Tree(Xamarin.Forms.Element element) =>
        element.LogicalChildren.SelectMany(Tree).Prepend(element);

    [Fact]
    public void EveryBrandsImagesAreEmbedded()
    {
        // Each concrete IAppInfo in the app assembly is built by Activator.CreateInstance, which
        // needs a public parameterless constructor, and must name a logo and a carnet embedded in
        // that assembly.
        var app = typeof(App).Assembly;
        var brands = app.GetTypes().Where(t => typeof(lanvaNix.Interfaces.IAppInfo).IsAssignableFrom(t) && !t.IsInterface);
        foreach (var brand in brands.Select(t => (lanvaNix.Interfaces.IAppInfo)Activator.CreateInstance(t)))
        {
            Assert.Contains(brand.LogoResourceName, app.GetManifestResourceNames());
            Assert.Contains(brand.CarnetResourceName, app.GetManifestResourceNames());
        }
    }
}
