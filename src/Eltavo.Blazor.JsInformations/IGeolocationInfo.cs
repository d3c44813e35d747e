namespace Eltavo.Blazor.JsInformations;

/// <summary>
/// Information by browser's geolocation
/// </summary>
public interface IGeolocationInfo
{
    /// <summary>
    /// Get current position
    /// </summary>
    Task<GeolocationInfoData> GetCurrentPosition();
}
