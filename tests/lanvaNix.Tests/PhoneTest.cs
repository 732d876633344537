using Phone;
using Xunit;

namespace lanvaNix.Tests;

/// <summary>The app on the phone host stand-in, against the backend stand-in, as a user drives it.</summary>
public sealed class PhoneTest : IDisposable
{
    public TestBackend Backend { get; }
    public PhoneHost Host { get; private set; }
    public string Data { get; } = Directory.CreateTempSubdirectory("lanvaNix-phone-").FullName;
    public PhoneOptions Options { get; }

    public PhoneTest(string brand = "Selnedor", (double, double)? location = null, string storage = null)
    {
        Backend = TestBackend.StartAsync().GetAwaiter().GetResult();
        Options = new PhoneOptions { Brand = brand, Backend = Backend.ApiUrl, Data = Data, Location = location, Storage = storage };
        Host = PhoneHost.Start(Options);
    }

    public Screen Screen => Host.Screen;

    public Screen Act(string line) => Host.Act(line);

    /// <summary>Taps the first element showing the text.</summary>
    public Screen Tap(string text, string kind = null) => Act($"tap {Find(text, kind)}");

    public Screen Type(string label, string text) => Act($"type {Find(label, "entry")} {text}");

    public Screen Answer(string text) => Act("answer " + text);

    public int Find(string text, string kind = null)
    {
        var number = Screen.Number(text, kind);
        Assert.True(number > 0, $"'{text}' is not on the screen:\n{Screen}");
        return number;
    }

    public Screen LogIn(string cuenta = "SEL-1001", string clave = "clave123")
    {
        Type("Usuario", cuenta);
        Type("Contraseña", clave);
        return Tap("Iniciar Sesión", "button");
    }

    /// <summary>Opens the side menu and taps one of its items.</summary>
    public Screen Menu(string item)
    {
        Act("menu");
        return Tap(item, "row");
    }

    /// <summary>Stops the app and starts it again on the same data folder.</summary>
    public void Restart()
    {
        Host.Dispose();
        Host = PhoneHost.Start(Options);
    }

    public void Dispose()
    {
        Host.Dispose();
        Backend.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
