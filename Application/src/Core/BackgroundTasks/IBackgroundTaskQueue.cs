/*
 * Work items are queued together with their args in one call but leave through two separate
 * dequeue methods: an awaitable one for the delegate and a synchronous one for the args.
 */
namespace Application.Core.BackgroundTasks;

public interface IBackgroundTaskQueue
{
    void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem, BackgroundTaskQueueArgs args);
    Task<Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken);
    BackgroundTaskQueueArgs DequeueArgs();
    ICollection<BackgroundTaskQueueArgs> GetTasksInfo();
}
