/*
 * Starts the Blazor WebAssembly example, mounting Home on the #app element and registering its
 * network state and geolocation services.
 */
using Eltavo.Blazor.JsStorage.Extents;
using Example;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<Home>("#app");
// The network state service is given the app's own base address.
builder.Services.RegisterNetworkStateService(builder.HostEnvironment.BaseAddress);
builder.Services.RegisterGeolocationService();
await builder.Build().RunAsync();
