/*
 * Extension methods that register the network-state service as a singleton, optionally built with
 * a fixed server URL, and the geolocation service as a scoped service.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Eltavo.Blazor.JsInformations;
using System.Data;

namespace Eltavo.Blazor.JsStorage.Extents;

public static class ServiceCollectionExtent
{
    public static void RegisterNetworkStateService(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<INetworkState, NetworkState>();
    }

    public static void RegisterNetworkStateService(this IServiceCollection serviceCollection, string serverUrl)
    {
        serviceCollection.AddSingleton<INetworkState, NetworkState>((provider) =>
        {
            // Resolves IJSRuntime itself so serverUrl can be passed in; a missing runtime throws
            // ConstraintException when the service is first resolved.
            return new NetworkState(provider.GetService<IJSRuntime>() ?? throw new ConstraintException("Can't find implementation for IJSRuntime."), serverUrl);
        });
    }

    public static void RegisterGeolocationService(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddScoped<IGeolocationInfo, GeolocationInfo>();
    }
}
