/*
 * Opens each information page through PhoneTest and checks what it shows from the backend and
 * which links, calls or dialogs its items raise. Find and Number give an item's number, and Act
 * commands such as pick, type, check and tap address items by that number, so an offset from a
 * found row reaches a control drawn after it. The Prinelio tests sign in as PRI-2001, whose menu
 * has the account-statement and payment pages.
 */
using Xunit;

namespace lanvaNix.Tests;

/// <summary>The information pages, from the phone host.</summary>
public class InformationPagesTests
{
    [Fact]
    public void CalculadoraShowsTheBackendsRatesAndRemembersItsInputs()
    {
        using var phone = new PhoneTest();
        phone.Tap("Calcular Envío", "button");
        Assert.Equal("Calculadora", phone.Screen.Title);

        phone.Act($"pick {phone.Find("Producto", "picker")} Express 48 horas");
        phone.Type("Libra", "3");
        phone.Type("Valor FOB", "250");
        var screen = phone.Tap("[FACalculator]", "button");
        // A FOB of 250 is over the 200 the note names, so a customs charge line is added.
        Assert.True(screen.Shows("Express 48 horas") && screen.Shows("Cargo de aduana"), screen.Text);
        Assert.True(screen.Shows("*FOB excede US$200.00 aplica cargo aduana.") && screen.Shows("*Valores en RD$, sujetos a cambios"), screen.Text);

        phone.Act("back");
        phone.Tap("Calcular Envío", "button");
        // Reopening the page restores the last inputs, shown with two decimals.
        Assert.True(phone.Screen.Shows("Libra: 3.00") && phone.Screen.Shows("Valor FOB USD: 250.00"), phone.Screen.Text);

        phone.Type("Valor FOB", "150");
        screen = phone.Tap("[FACalculator]", "button");
        // At 150, below the limit, the excess note is not shown.
        Assert.False(screen.Shows("FOB excede"), screen.Text);
    }

    [Fact]
    public void ConsultaHistoricaListsTheReceptionsOfTheRange()
    {
        using var phone = new PhoneTest();
        phone.LogIn();
        phone.Menu("Consulta Histórica");
        phone.Act($"type {phone.Find("Desde", "date")} 2026-07-01");
        phone.Act($"type {phone.Find("Hasta", "date")} 2026-08-31");
        // Only receptions inside the typed range are listed: one shows as delivered and two others
        // are left out.
        var screen = phone.Tap("[f002]", "button");

        Assert.True(screen.Shows("SEL-49001") && screen.Shows("ENTREGADO"), screen.Text);
        Assert.False(screen.Shows("SEL-49002") || screen.Shows("SEL-50101"), screen.Text);
    }

    [Fact]
    public void EstadoDeCuentaShowsTheDocumentsAndTheirTotal()
    {
        using var phone = new PhoneTest(brand: "Prinelio");
        phone.LogIn("PRI-2001", "prinelio1");
        var screen = phone.Menu("Estado de Cuenta");

        Assert.True(screen.Shows("INV-10231 2026-10-28 48.75") && screen.Shows("INV-10452 2026-12-10 27.90"), screen.Text);
        // The total covers more than the two documents checked: 48.75 + 27.90 = 76.65 of 188.95.
        Assert.True(screen.Shows("Total: 188.95"), screen.Text);
    }

    [Fact]
    public void PagoEnLineaLoadsAddressesAndCardsAndOpensTheBackendsUrls()
    {
        using var phone = new PhoneTest(brand: "Prinelio");
        phone.LogIn("PRI-2001", "prinelio1");
        phone.Menu("Disponibles");
        var screen = phone.Tap("Pagar", "button");

        Assert.Equal("Pago en Línea", screen.Title);
        // The page loads the saved addresses, masked cards and amount to pay, and each address and
        // card is listed once.
        Assert.True(screen.Shows("Av. 27 de Febrero 329") && screen.Shows("************1111") && screen.Shows("19.53"), screen.Text);
        Assert.Single(screen.Items, i => i.Text.Contains("Rafael Augusto Sánchez 86"));
        Assert.Single(screen.Items, i => i.Text.Contains("************4444"));

        phone.Tap("Agregar Tarjeta", "button");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text.StartsWith("https://pagos.prinelio.example/tarjetas/agregar?cuenta=PRI-2001"));
        // Checking the unchecked box adds domicilio=1 to the checkout link.
        phone.Act($"check {phone.Find("[off]", "check")}");
        phone.Tap("Pagar", "button");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text.Contains("/pagos/checkout?cuenta=PRI-2001") && e.Text.Contains("domicilio=1"));
    }

    [Fact]
    public void RastreoTracksInternallyOrAtTheCarrierAndShowsRecentPreAlertas()
    {
        using var phone = new PhoneTest();
        phone.LogIn();
        var screen = phone.Menu("Rastreo de Paquete");
        Assert.True(screen.Shows("Freidora de aire") && screen.Shows("1Z999AA10123459990"), screen.Text);

        phone.Tap("logo_selnedor.png", "row");
        // The internal search with no tracking number typed gives an alert.
        Assert.Contains("Debe especificar un número de tracking o url.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        phone.Type("Tracking", "771234567890");
        // A carrier row opens that carrier's tracking page with the typed number, while another
        // carrier's row asks for the full tracking link instead.
        phone.Tap("fedex.png", "row");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://www.fedex.com/fedextrack/?trknbr=771234567890");
        phone.Tap("amazon.png", "row");
        Assert.Contains("para Amazon debe colocar el link de rastreo completo", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        // The internal search for the same number opens the matching reception's detail.
        phone.Tap("logo_selnedor.png", "row");
        Assert.Equal("Detalle Recepción", phone.Screen.Title);
        Assert.True(phone.Screen.Shows("Repuestos"), phone.Screen.Text);
        phone.Act("back");

        // A recent pre-alert opens its carrier tracking page, and the item right after it opens an
        // image link.
        phone.Tap("Cámara");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://www.fedex.com/fedextrack/?trknbr=771234567999");
        phone.Act($"tap {phone.Find("Cámara") + 1}");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://img.courier.example/f/pa-sel-2.jpg");
    }

    [Fact]
    public void SucursalesCallChatMailDriveAndRecenter()
    {
        using var phone = new PhoneTest(location: (18.45, -69.95));
        var screen = phone.Tap("Sucursales", "button");
        // Branches show as pins, and the map starts centred on the device location given to
        // PhoneTest, printed with four decimals (18.45 as 18.4500).
        Assert.True(screen.Shows("pin: Selnedor Megacentro (18.5065,-69.8567)") && screen.Shows("center 18.4500,-69.9500"), screen.Text);

        var megacentro = phone.Find("Selnedor Megacentro", "row");
        // The item after a branch row contacts it: for this branch a dialog offers chat, while for
        // Zona Colonial the same item dials at once.
        phone.Act($"tap {megacentro + 1}");
        Assert.Contains("Abrir Chat", phone.Screen.Dialogs.Single());
        phone.Answer("Abrir Chat");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "chat" && e.Text == "https://wa.me/8095550121");

        var colonial = phone.Find("Selnedor Zona Colonial", "row");
        phone.Act($"tap {colonial + 1}");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "dial" && e.Text == "8095550132");
        // Three items after the row sends mail, and two after it asks which navigation app to
        // open.
        phone.Act($"tap {colonial + 3}");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "email" && e.Text.StartsWith("colonial@selnedor.example"));
        phone.Act($"tap {colonial + 2}");
        phone.Answer("Waze");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://waze.com/ul?ll=18.4735,-69.8839&navigate=yes");

        // Tapping the branch row centres the map on it, and the [ubicar] toolbar item returns it
        // to the device location.
        phone.Act($"tap {megacentro}");
        Assert.True(phone.Screen.Shows("center 18.5065,-69.8567"), phone.Screen.Text);
        phone.Tap("[ubicar]", "toolbar");
        Assert.True(phone.Screen.Shows("center 18.4500,-69.9500"), phone.Screen.Text);
    }

    [Fact]
    public void ServiciosAndPreguntasListTheirItemsAndOpenTheirUrls()
    {
        using var phone = new PhoneTest();
        var screen = phone.Tap("Servicios", "button");
        Assert.True(screen.Shows("Casillero en Miami") && screen.Shows("Compras asistidas"), screen.Text);
        // The second item after a service opens its page.
        phone.Act($"tap {phone.Find("Casillero en Miami") + 2}");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://www.selnedor.example/casillero");

        phone.Act("back");
        // Inicio enters as a guest, whose menu still has Preguntas.
        phone.Tap("Inicio", "button");
        screen = phone.Menu("Preguntas");
        Assert.True(screen.Shows("¿Qué es una pre-alerta?") && screen.Shows("¿Cómo se calcula el peso?"), screen.Text);
        var verMas = screen.Items.Where(i => i.Text == "Ver más").ToList();
        Assert.NotEmpty(verMas);
        phone.Act($"tap {verMas[0].Number}");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text.StartsWith("https://"));
    }
}
