using System.Collections.Concurrent;
using Application.Core.BackgroundTasks;

namespace Infrastructure.Services;

/// <summary>
/// Work items waiting for the queued hosted service, in order. Each item's description stays
/// listed until the service has run it and taken its arguments.
/// </summary>
internal sealed class BackgroundTaskQueue : IBackgroundTaskQueue
{
    private readonly ConcurrentQueue<Func<CancellationToken, Task>> _workItems = new();
    private readonly ConcurrentQueue<BackgroundTaskQueueArgs> _args = new();
    private readonly SemaphoreSlim _signal = new(0);

    public void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem, BackgroundTaskQueueArgs args)
    {
        ArgumentNullException.ThrowIfNull(workItem);
        _args.Enqueue(args);
        _workItems.Enqueue(workItem);
        _signal.Release();
    }

    public async Task<Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken)
    {
        await _signal.WaitAsync(cancellationToken);
        _workItems.TryDequeue(out var workItem);
        return workItem;
    }

    public BackgroundTaskQueueArgs DequeueArgs()
    {
        _args.TryDequeue(out var args);
        return args;
    }

    public ICollection<BackgroundTaskQueueArgs> GetTasksInfo() => _args.ToList();
}
