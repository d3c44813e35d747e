namespace Eltavo.Blazor.JsInformations;

/// <summary>
/// Information of network's state
/// </summary>
public interface INetworkState
{
    /// <summary>
    /// Is online or offline
    /// </summary>
    bool IsOnline { get; }

    /// <summary>
    /// StatusChanged event
    /// </summary>
    public delegate void OnStatusChangedDelegate(bool isOnline);

    /// <summary>
    /// Status changed event
    /// </summary>
    event OnStatusChangedDelegate? StatusChanged;

    /// <summary>
    /// Is the server reachable
    /// </summary>
    Task<bool> IsServerReachable();

    /// <summary>
    /// Update server's URL
    /// </summary>
    void UpdateServerUrl(string serverUrl);
}
