using Application.Core.Authorization;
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
        // The accommodation administration actions name this policy; it asks for the administration
        // permission, like the numeric policies ask for their codes.
        services.AddAuthorization(options =>
            options.AddPolicy("AdministrationTools", policy => policy.RequireClaim("rol", AuthRoles.CanAdministration)));

        return services;
    }
}
