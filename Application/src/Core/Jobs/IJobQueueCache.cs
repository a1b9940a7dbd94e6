/*
 * Tracks queued jobs: Enqueue returns a Guid id, progress is held as a byte raised in increments,
 * and lookups are generic over the key type.
 */
namespace Application.Core.Jobs;

public interface IJobQueueCache
{
    Guid Enqueue(IEnqueueArgs args);
    void IncreaseProgress(Guid jobId, byte progress);
    void Remove<TKey>(TKey jobId);
    bool Contains<TKey>(TKey jobId);
    byte GetProgress<TKey>(TKey jobId);
}
