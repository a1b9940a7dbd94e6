/*
 * Registers startup tasks as hosted services, counting each in one static context that is also
 * added as a singleton.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Application.Core.StartupTasks;

public static class StartupTaskExtensions
{
   private static readonly StartupTaskContext _sharedContext = new();
   public static IServiceCollection AddStartupTasks(this IServiceCollection services)
   {
      // Repeated calls add the shared context only once.
      if (services.Any(x => x.ServiceType == typeof(StartupTaskContext)))
         return services;

      return services.AddSingleton(_sharedContext);
   }

   public static IServiceCollection AddStartupTask<T>(this IServiceCollection services) where T : class, IStartupTask
   {
      // Counted at registration, so the context stays incomplete until every registered task
      // reports completion.
      _sharedContext.RegisterTask();
      return services.AddStartupTasks().AddHostedService<T>();
   }
}
