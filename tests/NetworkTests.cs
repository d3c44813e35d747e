/*
 * Checks in Chromium that the example's #status follows the browser going offline and online, and
 * that #check reports a server reachable only while online and when something answers at the given
 * address.
 */
using Microsoft.Playwright;
using Xunit;
using static Microsoft.Playwright.Assertions;

namespace Tests;

/// <summary>
/// Shares one running example and browser with GeolocationTests.
/// </summary>
[Collection("example")]
public class NetworkTests(ExampleFixture example)
{
    [Fact]
    public async Task StatusFollowsTheBrowserOfflineAndOnline()
    {
        IPage page = await example.OpenAsync();
        // Each OpenAsync call makes its own context, so going offline here leaves other tests'
        // pages alone.
        await page.Context.SetOfflineAsync(true);
        await Expect(page.Locator("#status")).ToHaveTextAsync("offline");
        await page.Context.SetOfflineAsync(false);
        await Expect(page.Locator("#status")).ToHaveTextAsync("online");
    }

    [Fact]
    public async Task ServerIsReachableOnlyWhenOnlineAndAnswering()
    {
        IPage page = await example.OpenAsync();
        await page.ClickAsync("#check");
        await Expect(page.Locator("#reachable")).ToHaveTextAsync("reachable");

        // While offline, even the example's own server must count as unreachable.
        await page.Context.SetOfflineAsync(true);
        await page.ClickAsync("#check");
        await Expect(page.Locator("#reachable")).ToHaveTextAsync("unreachable");

        await page.Context.SetOfflineAsync(false);
        // A fresh free port has nothing listening, so the check must fail although the browser is
        // online.
        await page.FillAsync("#server-url", $"http://127.0.0.1:{ExampleFixture.FreePort()}/");
        await page.ClickAsync("#check");
        await Expect(page.Locator("#reachable")).ToHaveTextAsync("unreachable");
    }
}
