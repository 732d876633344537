using Backend;
using Microsoft.AspNetCore.Builder;

namespace lanvaNix.Tests;

/// <summary>The backend stand-in, started in this process on a free loopback port.</summary>
public sealed class TestBackend : IAsyncDisposable
{
    readonly WebApplication app;

    TestBackend(WebApplication app) => this.app = app;

    public static async Task<TestBackend> StartAsync()
    {
        var app = BackendApp.Create(new[] { "--urls", "http://127.0.0.1:0" });
        await app.StartAsync();
        return new TestBackend(app);
    }

    /// <summary>The base the app's Settings.BackendUrl takes.</summary>
    public string ApiUrl => app.Urls.First() + "/api";

    public BackendStore Store => BackendApp.Store(app);

    public async ValueTask DisposeAsync()
    {
        await app.StopAsync();
        await app.DisposeAsync();
    }
}
