/*
 * Reports Healthy once the startup context's completion flag is set, otherwise Unhealthy; if no
 * task has ever completed, the flag is still false.
 */
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace Application.Core.StartupTasks;

public class StartupTasksHealthCheck(StartupTaskContext startupTaskContext) : IHealthCheck
{
   private readonly StartupTaskContext _context = startupTaskContext;

   public Task<HealthCheckResult> CheckHealthAsync(HealthCheckContext context, CancellationToken cancellationToken = default)
      => _context.IsComplete ? Task.FromResult(HealthCheckResult.Healthy("All startup tasks complete")) : Task.FromResult(HealthCheckResult.Unhealthy("Startup tasks not complete"));
}
