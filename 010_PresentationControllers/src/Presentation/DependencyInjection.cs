using Application.Signalr;
using Microsoft.Extensions.DependencyInjection;
using Presentation.SignalR;

namespace Presentation;
public static class DependencyInjection
{
    public static IServiceCollection AddPresentation(this IServiceCollection services)
    {
        services.AddSignalR().AddJsonProtocol();
        // Singleton so one connection registry is shared by every short-lived hub instance.
        services.AddSingleton<IHubConnectionService, HubConnectionService>();
        services.AddScoped<IAppHubService, AppHubService>();

        return services;
    }
}
