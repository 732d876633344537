/*
 * End-to-end tests that drive the app through PhoneTest against the in-process backend, with a new
 * phone and backend for each test. Each test signs in with the default account, moves through menu
 * pages by tapping and answering dialogs, then checks the screen text, dialogs and events. It also
 * reads the backend store to confirm what the app sent. Tests that upload files pass a storage
 * connection string. ImageFile and DocumentFile write files that are handed over with the "file"
 * action before the picker dialog is answered.
 */
using Xunit;

namespace lanvaNix.Tests;

/// <summary>The package pages, from the phone host.</summary>
public class PackagePagesTests
{
    /// <summary>
    /// The LANVANIX_STORAGE variable overrides the default. Otherwise the development storage
    /// emulator is used, and the upload tests expect blob URLs on its local account.
    /// </summary>
    static readonly string Storage = Environment.GetEnvironmentVariable("LANVANIX_STORAGE") ?? "UseDevelopmentStorage=true";
    /// <summary>
    /// Location the pickup test moves the phone to, so the nearness check to the branch passes.
    /// </summary>
    static readonly (double, double) EnPiantini = (18.4719, -69.9396);

    static string ImageFile()
    {
        // A new folder per call keeps the file name fixed while files from different calls never
        // collide.
        var path = Path.Combine(Directory.CreateTempSubdirectory("lanvaNix-file-").FullName, "factura.png");
        File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 });
        return path;
    }

    static string DocumentFile()
    {
        // The screens later identify the attached document by the name factura.pdf.
        var path = Path.Combine(Directory.CreateTempSubdirectory("lanvaNix-file-").FullName, "factura.pdf");
        File.WriteAllText(path, "%PDF-1.4");
        return path;
    }

    [Fact]
    public void RecepcionesAreGroupedByStatusAndOpenTheirPackages()
    {
        // The using declaration disposes both the host and the backend when the test ends.
        using var phone = new PhoneTest();
        phone.LogIn();
        var screen = phone.Menu("Recepciones");

        Assert.Equal("Recepciones", screen.Title);
        // Number gives an element's position on screen, so each group header must appear before
        // its package. The next check requires that the sort prefixes never show up in the
        // headers.
        Assert.True(screen.Number("Disponible 1") < screen.Number("SEL-50107") && screen.Number("EN ADUANA 1") < screen.Number("SEL-50103"), screen.Text);
        Assert.False(screen.Shows("A_Disponible") || screen.Shows("Z_EN ADUANA"), screen.Text);

        // The backend serves requests on other threads, so the store is changed under its
        // SyncRoot. The refresh must then drop the package the backend no longer returns.
        lock (phone.Backend.Store.SyncRoot)
            phone.Backend.Store.FindUser("51f1ac99-898e-46d3-9cd9-b6639addb1bf", "SEL-1001").Recepciones.RemoveAll(r => r.RecepcionID == "SEL-50106");
        phone.Tap("[refresh]", "toolbar");
        Assert.False(phone.Screen.Shows("SEL-50106"), phone.Screen.Text);

        phone.Tap("SEL-50102");
        screen = phone.Screen;
        Assert.Equal("Detalle Recepción", screen.Title);
        Assert.True(screen.Shows("9400111899223345678901") && screen.Shows("9400111899223345678918"), screen.Text);
        Assert.True(screen.Shows("RECIBIDO MIAMI MIAMI, FL"), screen.Text);

        // The chat action must copy a message naming the reception and the customer, and must
        // raise a chat event.
        phone.Tap("[chat]", "toolbar");
        Assert.Contains(phone.Screen.Events, e => e.Kind == "clipboard" && e.Text.Contains("SEL-50102") && e.Text.Contains("María Fernández"));
        Assert.Contains(phone.Screen.Events, e => e.Kind == "chat" && e.Text == "https://wa.me/18095550100");
    }

    [Fact]
    public void DisponiblesNotifyPickupOnlyNearTheBranchAndRequestDelivery()
    {
        // The phone starts away from the branch, so the first pickup attempt is refused and no
        // notice is stored.
        using var phone = new PhoneTest(location: (18.5065, -69.8567));
        phone.LogIn();
        var screen = phone.Menu("Disponibles");

        Assert.True(screen.Shows("SEL-50107") && screen.Shows("SEL-50104") && screen.Shows("$3,221.40"), screen.Text);
        phone.Tap("Retiro", "button");
        Assert.Contains("Para notificar retiro debe estar físicamente en su sucursal de retiro 'Selnedor Piantini.'", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");
        Assert.Empty(phone.Backend.Store.PickupNotices);

        // Moving the phone during the test lets the second attempt through, and one notice is
        // recorded with both available packages.
        StandIn.Phone.Location = EnPiantini;
        phone.Tap("Retiro", "button");
        phone.Answer("Confirmar");
        Assert.Equal(new[] { "SEL-50104", "SEL-50107" }, phone.Backend.Store.PickupNotices.Single().Paquetes.OrderBy(p => p));

        phone.Tap("Domicilio", "button");
        Assert.Contains("Debe seleccionar los paquetes", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        // The element right after the package's label is checked, then delivery is requested for
        // that package alone.
        phone.Act($"check {phone.Find("SEL-50107") + 1}");
        phone.Tap("Domicilio", "button");
        phone.Answer("Confirmar");
        screen = phone.Screen;
        // The requested package leaves the list, and the remaining total and count update.
        // Indexing Items by the label's number yields the count, and two places further the total.
        Assert.False(screen.Shows("SEL-50107"), screen.Text);
        Assert.True(screen.Shows("$1,770.00"), screen.Text);
        var cantidad = screen.Number("Cantidad", "label");
        Assert.Equal(("1", "$1,770.00"), (screen.Items[cantidad].Text, screen.Items[cantidad + 2].Text));

        // The delivery list holds the new package together with one already there.
        screen = phone.Menu("Domicilios");
        Assert.True(screen.Shows("SEL-50107") && screen.Shows("SEL-50108"), screen.Text);
        Assert.True(screen.Shows("Cantidad") && screen.Shows("2,265.60"), screen.Text);
    }

    [Fact]
    public void PagarOpensThePaymentSiteOrPagoEnLinea()
    {
        // The brand is fixed when the host starts, so each brand needs its own phone. The default
        // brand opens an external payment URL carrying the credentials, while the second brand
        // opens the in-app payment page.
        using (var phone = new PhoneTest())
        {
            phone.LogIn();
            phone.Menu("Disponibles");
            phone.Tap("Pagar", "button");
            Assert.Contains(phone.Screen.Events, e => e.Kind == "url" && e.Text == "https://pagos.selnedor.example?UsuarioID=SEL-1001&UsuarioPW=clave123&UrlID=pagos&mn=0");
        }

        using (var phone = new PhoneTest(brand: "Prinelio"))
        {
            phone.LogIn("PRI-2001", "prinelio1");
            phone.Menu("Disponibles");
            phone.Tap("Pagar", "button");
            Assert.Equal("Pago en Línea", phone.Screen.Title);
        }
    }

    [Fact]
    public void PostAlertaUploadsTheInvoiceAndTheReceptionLeavesSinFactura()
    {
        using var phone = new PhoneTest(storage: Storage);
        phone.LogIn();
        var screen = phone.Menu("Post-Alerta");
        // Post-Alerta opens a list titled Sin Factura, and tapping a reception offers to register
        // one.
        Assert.Equal("Sin Factura", screen.Title);

        phone.Tap("SEL-50103");
        Assert.Contains("Registrar Post-Alerta", phone.Screen.Dialogs.Single());
        phone.Answer("Registrar Post-Alerta");
        Assert.Equal("Post-Alerta", phone.Screen.Title);

        // Sending with no FOB amount is blocked before anything else is checked.
        phone.Tap("Enviar", "toolbar");
        Assert.Contains("El valor FOB debe ser mayor de cero.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        phone.Type("Monto USD", "450");
        // A document is attached first, then an image replaces it in the same row, so factura.pdf
        // must disappear from the screen.
        phone.Act("file " + DocumentFile());
        phone.Tap("noimage.png", "row");
        phone.Answer("Adjuntar Archivo");
        phone.Act("file " + ImageFile());
        phone.Tap("factura.pdf", "row");
        phone.Answer("Seleccionar Imagen");
        Assert.False(phone.Screen.Shows("factura.pdf"), phone.Screen.Text);
        phone.Tap("Enviar", "toolbar");
        Assert.Contains("Seguro que desea enviar esta Post-Alerta?", phone.Screen.Dialogs.Single());
        phone.Answer("Si");
        Assert.Contains("Post-Alerta enviada con éxito.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");

        // On the backend the reception is no longer retained and its invoice URL ends in .jpg,
        // although the picked file was factura.png. The list then drops that reception but keeps
        // another.
        var recepcion = phone.Backend.Store.FindUser("51f1ac99-898e-46d3-9cd9-b6639addb1bf", "SEL-1001").Recepciones.Single(r => r.RecepcionID == "SEL-50103");
        Assert.False(recepcion.Retenido);
        Assert.StartsWith("http://127.0.0.1:10000/devstoreaccount1/lanvanix/", recepcion.FotoFacturaUrl);
        Assert.EndsWith(".jpg", recepcion.FotoFacturaUrl);
        Assert.Equal("Sin Factura", phone.Screen.Title);
        Assert.False(phone.Screen.Shows("SEL-50103"), phone.Screen.Text);
        Assert.True(phone.Screen.Shows("SEL-50101"), phone.Screen.Text);
    }

    [Fact]
    public void PreAlertaChecksItsFieldsAndReachesTheBackend()
    {
        using var phone = new PhoneTest(storage: Storage);
        phone.LogIn();
        var screen = phone.Menu("Pre-Alerta");
        Assert.Equal("Pre-Alerta", screen.Title);

        // The carrier is chosen through the picker's screen position rather than by tapping.
        phone.Act($"pick {phone.Find("Transportista", "picker")} Ups");
        phone.Type("Tracking", "1Z999AA10100000001");
        phone.Type("Monto USD", "75.5");
        // Provider is checked before content, and each dialog is answered before the next attempt.
        phone.Tap("Enviar", "toolbar");
        Assert.Contains("Debe especificar un proveedor.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");
        phone.Type("Proveedor", "AMAZON");
        phone.Tap("Enviar", "toolbar");
        Assert.Contains("Debe especificar el contenido.", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");
        phone.Type("Contenido", "Audífonos");

        // Here the document stays attached, so the stored invoice URL keeps the .pdf ending.
        phone.Act("file " + DocumentFile());
        phone.Tap("noimage.png", "row");
        phone.Answer("Adjuntar Archivo");
        Assert.True(phone.Screen.Shows("factura.pdf"), phone.Screen.Text);
        phone.Tap("Enviar", "toolbar");
        Assert.Contains("Seguro que desea enviar esta Pre-Alerta?", phone.Screen.Dialogs.Single());
        phone.Answer("Si");
        Assert.Contains("Pre-Alerta enviada con éxito.", phone.Screen.Dialogs.Single());

        var preAlerta = phone.Backend.Store.FindUser("51f1ac99-898e-46d3-9cd9-b6639addb1bf", "SEL-1001").PreAlertas.Single(p => p.Tracking == "1Z999AA10100000001");
        Assert.Equal("Ups", preAlerta.TransportistaID, ignoreCase: true);
        Assert.Equal(75.5, preAlerta.FOB);
        Assert.Equal("Audífonos", preAlerta.Contenido);
        Assert.EndsWith(".pdf", preAlerta.FacturaUrl);
    }

    [Fact]
    public void PerfilShowsTheCarnetAndSetsAndClearsThePhoto()
    {
        using var phone = new PhoneTest(storage: Storage);
        phone.LogIn();
        // Tapping the account row in the menu offers the carnet, which opens Perfil.
        phone.Act("menu");
        phone.Tap("SEL-1001", "row");
        phone.Answer("Ver Carnet");
        var screen = phone.Screen;
        Assert.Equal("Perfil", screen.Title);
        Assert.True(screen.Shows("carnet_selnedor.png") && screen.Shows("María Fernández") && screen.Shows("Selnedor Piantini"), screen.Text);

        // Settings is static, so a bad connection string makes the upload fail with the storage
        // client's message shown in a dialog and no crash event. The value is restored afterwards
        // so the next upload works.
        lanvaNix.Helpers.Settings.BlobConnectionString = "AccountName=none";
        phone.Act("file " + ImageFile());
        phone.Tap("Agregar Foto Perfil", "toolbar");
        phone.Answer("Seleccionar Imagen");
        Assert.Contains("No valid combination of account information", phone.Screen.Dialogs.Single());
        Assert.DoesNotContain(phone.Screen.Events, e => e.Kind == "crash");
        phone.Answer("Aceptar");
        lanvaNix.Helpers.Settings.BlobConnectionString = Storage;

        phone.Act("file " + ImageFile());
        phone.Tap("Agregar Foto Perfil", "toolbar");
        phone.Answer("Seleccionar Imagen");
        // The uploaded photo URL must be stored on the backend and shown on the profile.
        var photo = phone.Backend.Store.FindUser("51f1ac99-898e-46d3-9cd9-b6639addb1bf", "SEL-1001").FotoPerfilUrl;
        Assert.StartsWith("http://127.0.0.1:10000/devstoreaccount1/lanvanix/", photo);
        Assert.True(phone.Screen.Shows(photo), phone.Screen.Text);

        // The side menu header must show the photo instead of its fallback text.
        phone.Act("back");
        phone.Act("menu");
        Assert.True(phone.Screen.Shows(photo), phone.Screen.Text);
        Assert.False(phone.Screen.Shows("MF v.1.0"), phone.Screen.Text);

        phone.Act("back");
        Assert.Equal("Perfil", phone.Screen.Title);
        phone.Act("menu");
        phone.Tap("SEL-1001", "row");
        phone.Answer("Ver Carnet");
        // Clearing the photo asks for confirmation, and after it is accepted the photo is gone
        // from the screen.
        phone.Tap("Limpiar Foto Perfil", "toolbar");
        Assert.Contains("Seguro que desea limpiar foto de perfil?", phone.Screen.Dialogs.Single());
        phone.Answer("Aceptar");
        Assert.False(phone.Screen.Shows(photo), phone.Screen.Text);
    }
}
