using System.Diagnostics;
using System.Net.Sockets;
using Microsoft.Playwright;
using Xunit;

namespace Tests;

/// <summary>
/// Starts the example with dotnet run on 127.0.0.1 and opens Chromium on it
/// </summary>
public class ExampleFixture : IAsyncLifetime
{
    private Process? _example;
    private IPlaywright? _playwright;

    /// <summary>
    /// The example's address
    /// </summary>
    public string Url { get; } = $"http://127.0.0.1:{FreePort()}/";

    /// <summary>
    /// Debian's Chromium
    /// </summary>
    public IBrowser Browser { get; private set; } = null!;

    /// <summary>
    /// A port on 127.0.0.1 where nothing listens
    /// </summary>
    public static int FreePort()
    {
        // Port 0 lets the system pick a free port. It is released at once, so another process
        // could take it before the example binds it.
        TcpListener listener = new(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <inheritdoc />
    public async Task InitializeAsync()
    {
        // Assumes the tests run from tests/bin/<configuration>/<framework>, four levels below the
        // folder holding example.
        string example = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../example"));
        _example = Process.Start(new ProcessStartInfo("dotnet", $"run --project \"{example}\" -- --urls {Url}") { RedirectStandardOutput = true });
        // Reading output asynchronously keeps the redirected pipe from filling and blocking the
        // app.
        _example!.BeginOutputReadLine();
        using HttpClient http = new();
        // Polls once a second. After 300 failed tries the exception propagates and setup fails.
        for (int i = 0; ; i++)
        {
            try
            {
                (await http.GetAsync(Url)).EnsureSuccessStatusCode();
                break;
            }
            catch (HttpRequestException) when (i < 300)
            {
                await Task.Delay(1000);
            }
        }
        _playwright = await Playwright.CreateAsync();
        Browser = await _playwright.Chromium.LaunchAsync(new()
        {
            ExecutablePath = "/usr/bin/chromium",
            Args = ["--no-sandbox", "--disable-gpu", "--disable-quic", "--disable-background-networking", "--disable-component-update", "--disable-sync"]
        });
    }

    /// <summary>
    /// A new page on the example, in a context of its own, once the app has started
    /// </summary>
    public async Task<IPage> OpenAsync(BrowserNewContextOptions? options = null)
    {
        IPage page = await (await Browser.NewContextAsync(options)).NewPageAsync();
        await page.GotoAsync(Url);
        // Waiting for "online" ensures the app has loaded and its network module is initialized
        // before a test acts.
        await Assertions.Expect(page.Locator("#status")).ToHaveTextAsync("online");
        return page;
    }

    /// <inheritdoc />
    public async Task DisposeAsync()
    {
        await Browser.CloseAsync();
        _playwright?.Dispose();
        // Kills the whole tree, because dotnet run starts the app as a child process.
        _example?.Kill(entireProcessTree: true);
    }
}

[CollectionDefinition("example")]
public class ExampleCollection : ICollectionFixture<ExampleFixture>;
