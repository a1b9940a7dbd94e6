using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;

namespace Application.Core.BackgroundTasks;

/// <summary>
/// A hosted service base class. ExecuteAsync runs for the host's lifetime and receives a token that
/// is cancelled on stop.
/// </summary>
public abstract class BackgroundService : IHostedService, IDisposable
{
    private readonly CancellationTokenSource _stoppingCts =
        new CancellationTokenSource();

    private Task _executingTask;

    protected abstract Task ExecuteAsync(CancellationToken stoppingToken);

    public virtual Task StartAsync(CancellationToken cancellationToken)
    {
        // Store the task we're executing
        _executingTask = ExecuteAsync(_stoppingCts.Token);

        // If the task is completed then return it,
        // this will bubble cancellation and failure to the caller
        if(_executingTask.IsCompleted)
        {
            // If the task finished synchronously, returning it passes its fault or cancellation on
            // to the host.
            return _executingTask;
        }

        // Otherwise it's running
        return Task.CompletedTask;
    }

    public virtual async Task StopAsync(CancellationToken cancellationToken)
    {
        // Stop called without start
        if (_executingTask == null)
        {
            return;
        }

        try
        {
            // Signal cancellation to the executing method
            _stoppingCts.Cancel();
        }
        finally
        {
            // Wait until the task completes or the stop token triggers
            await Task.WhenAny(_executingTask, Task.Delay(-1, cancellationToken));
        }

    }

    public virtual void Dispose()
    {
        _stoppingCts.Cancel();
    }
}
