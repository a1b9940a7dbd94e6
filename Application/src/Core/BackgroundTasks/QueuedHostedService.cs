/*
 * Runs as a hosted loop that takes delegates from IBackgroundTaskQueue and awaits them one at a
 * time until the stopping token is cancelled. If cache settings report disabled, it returns at
 * once and no queued work is ever run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Helpers;
using Microsoft.Extensions.Logging;

namespace Application.Core.BackgroundTasks;

public class QueuedHostedService : BackgroundService
{
    private readonly ICacheSettingsManager _cacheSettings;
    private readonly ILogger<QueuedHostedService> _logger;

    public QueuedHostedService(IBackgroundTaskQueue taskQueue,
        ILoggerFactory loggerFactory,
        ICacheSettingsManager cacheSettings)
    {
        _cacheSettings = cacheSettings;
        TaskQueue = taskQueue;
        _logger = loggerFactory.CreateLogger<QueuedHostedService>();
    }

    private IBackgroundTaskQueue TaskQueue { get; }

    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        // Returning here before any await completes ExecuteAsync synchronously, so the base
        // StartAsync hands back that completed task.
        if (_cacheSettings.Disabled())
        {
            return;
        }

        _logger.LogInformation("Queued Hosted Service is starting.");

        while (!cancellationToken.IsCancellationRequested)
        {
            var workItem = await TaskQueue.DequeueAsync(cancellationToken);

            try
            {
                // A throwing work item is logged and the loop moves on, so one bad item does not
                // stop later ones.
                await workItem(cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Error occurred executing {nameof(workItem)}.");
            }
            // Runs after every work item, whether it finished or threw.
            TaskQueue.DequeueArgs();
        }
        _logger.LogInformation("Queued Hosted Service is stopping.");
    }
}
