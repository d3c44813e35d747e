/*
 * Tracks browser online status through an imported network JavaScript module and checks whether a
 * configured server answers a GET. The constructor starts initialization without awaiting it, so
 * IsOnline reports false until the module has loaded and registered this object for callbacks.
 * Status changes arrive from the script calling OnStatusChanged or from each IsOnline read, and
 * both share _previousIsOnline so StatusChanged fires only on a change.
 */
using Eltavo.Miscellaneous;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using Microsoft.JSInterop;
using System.Text.Encodings.Web;

namespace Eltavo.Blazor.JsInformations;

/// <summary>
/// Information of network's state
/// </summary>
internal class NetworkState : IAsyncDisposable, INetworkState
{
    private string? _serverUrl = null;

    private HttpClient? _httpClient = null;

    private readonly Lazy<Task<IJSObjectReference>> _moduleTask;
    private IJSObjectReference? _module = null;
    private IJSInProcessObjectReference? _syncModule = null;

    private bool _previousIsOnline = false;

    private bool _initialized = false;

    /// <inheritdoc />
    public event INetworkState.OnStatusChangedDelegate? StatusChanged;

    /// <summary>
    /// Is online
    /// </summary>
    public bool IsOnline
    {
        get
        {
            // Before initialization this stores false without raising StatusChanged; afterwards
            // JSIsOnline has already raised the event if the value changed.
            return (_previousIsOnline = JSIsOnline());
        }
    }

    /// <summary>
    /// Is the server reachable
    /// </summary>
    public async Task<bool> IsServerReachable()
    {
        // No request is sent when no URL is set or the browser reports offline; the HttpClient is
        // created on the first check that gets past this.
        if (_serverUrl == null || !IsOnline) return false;
        if (_httpClient == null) _httpClient = new();
        try
        {
            using HttpRequestMessage request = new(HttpMethod.Get, _serverUrl);
            // NoCache makes the browser revalidate with the server, so a cached response alone
            // cannot report the server as reachable.
            request.SetBrowserRequestCache(BrowserRequestCache.NoCache);
            HttpResponseMessage response = await _httpClient.SendAsync(request);
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            // Request failures are logged and reported as unreachable instead of thrown.
            Console.WriteLine(ex);
            return false;
        }
    }

    /// <inheritdoc />
    public void UpdateServerUrl(string serverUrl)
    {
        _serverUrl = serverUrl;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="jsRuntime">JSRuntime</param>
    /// <param name="serverUrl">Server's URL. If null, <b>IsServerReachable</b> returns false</param>
    public NetworkState(IJSRuntime jsRuntime, string? serverUrl = null)
    {
        _serverUrl = serverUrl;
        _moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", $"./_content/{GetType().Assembly.GetName().Name}/network.js?cacheVersion={_version}").AsTask());

        // Not awaited, so the constructor returns at once and a failed import is not observed
        // here.
        InitializeAsync();
    }

    private async Task InitializeAsync()
    {
        if (_initialized) return;
        IJSObjectReference module = await _moduleTask.Value;
        _module = module;
        // This cast needs an in-process runtime; JSIsOnline relies on it for its synchronous
        // isOnline call.
        _syncModule = (IJSInProcessObjectReference)module;
        await module.InvokeVoidAsync("initialize", DotNetObjectReference.Create(this));
        _initialized = true;
    }

    private bool JSIsOnline()
    {
        if (!_initialized) return false;
        bool isOnline = _syncModule!.Invoke<bool>("isOnline");
        OnStatusChanged(isOnline);
        return isOnline;
    }

    /// <summary>
    /// StatusChanged event call this method when the status is changed
    /// </summary>
    [JSInvokable("Network.StatusChanged")]
    public void OnStatusChanged(bool isOnline)
    {
        // Example: previous false, reported true, so it is stored and the event raised; a second
        // true returns here.
        if (_previousIsOnline == isOnline) return;
        _previousIsOnline = isOnline;
        StatusChanged?.Invoke(isOnline);
    }

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        if (_moduleTask.IsValueCreated)
        {
            IJSObjectReference module = await _moduleTask.Value;
            await module.DisposeAsync();
        }
    }

    private static readonly string _version = UrlEncoder.Default.Encode(VersionHelper.GetVersion<NetworkState>());
}
