/*
 * Drives the example in Chromium to check that clicking #locate shows the position the browser
 * gives, or the browser's own refusal message when no permission is granted.
 */
using Microsoft.Playwright;
using Xunit;
using static Microsoft.Playwright.Assertions;

namespace Tests;

[Collection("example")]
public class GeolocationTests(ExampleFixture example)
{
    [Fact]
    public async Task ShowsThePositionTheBrowserGives()
    {
        // This context grants geolocation and fixes the position, so the page must show these
        // coordinates.
        IPage page = await example.OpenAsync(new() { Permissions = ["geolocation"], Geolocation = new() { Latitude = 48.85f, Longitude = 2.35f, Accuracy = 10 } });
        await page.ClickAsync("#locate");
        await Expect(page.Locator("#position")).ToContainTextAsync("latitude 48.85");
        await Expect(page.Locator("#position")).ToContainTextAsync("longitude 2.35");
    }

    [Fact]
    public async Task ShowsTheBrowsersMessageWhenRefused()
    {
        // No permission is granted here, so the browser refuses the request.
        IPage page = await example.OpenAsync();
        await page.ClickAsync("#locate");
        await Expect(page.Locator("#position")).ToHaveTextAsync("User denied Geolocation");
    }
}
