using Microsoft.Extensions.Hosting;

namespace Application.Core.StartupTasks;

/// <summary>
/// A hosted service that runs once at start and marks the shared StartupTaskContext complete.
/// </summary>
public interface IStartupTask : IHostedService
{
}
