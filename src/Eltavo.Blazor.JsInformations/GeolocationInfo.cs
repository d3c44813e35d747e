/*
 * Reads the browser's current position by importing a geolocation JavaScript module from the
 * assembly's static content on first use and calling its getCurrentPosition function, then
 * disposes the module when this object is disposed.
 */
using Eltavo.Miscellaneous;
using Microsoft.JSInterop;
using System.Text.Encodings.Web;

namespace Eltavo.Blazor.JsInformations;

/// <summary>
/// Information by browser's geolocation
/// </summary>
internal class GeolocationInfo : IAsyncDisposable, IGeolocationInfo
{
    private readonly Lazy<Task<IJSObjectReference>> _moduleTask;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="jsRuntime">JSRuntime</param>
    public GeolocationInfo(IJSRuntime jsRuntime)
    {
        // The import runs on first Value, not here; the URL-encoded assembly version in the query
        // makes a new build fetch a fresh script.
        _moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", $"./_content/{GetType().Assembly.GetName().Name}/geolocation.js?cacheVersion={_version}").AsTask());
    }

    /// <inheritdoc />
    public async Task<GeolocationInfoData> GetCurrentPosition()
    {
        IJSObjectReference module = await _moduleTask.Value;
        return await module.InvokeAsync<GeolocationInfoData>("getCurrentPosition");
    }

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        // A module never requested is not imported just to be disposed.
        if (_moduleTask.IsValueCreated)
        {
            IJSObjectReference module = await _moduleTask.Value;
            await module.DisposeAsync();
        }
    }

    private static readonly string _version = UrlEncoder.Default.Encode(VersionHelper.GetVersion<GeolocationInfo>());
}
