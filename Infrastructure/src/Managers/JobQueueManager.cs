/*
 * Removes a finished job from the queue cache and saves a JobQueue record storing its id and
 * whether it succeeded.
 */
using Application.Abstractions;
using Application.Core.Jobs;
using Application.Core.Repositories.Job;

namespace Infrastructure.Managers;

internal sealed class JobQueueManager(IAppDbContext context) : IJobQueueManager
{
    public async Task DequeueJob(Guid queueId, bool successfully,IJobQueueCache jobQueueCache)
    {
        jobQueueCache.Remove(queueId);
        await context.JobQueues.AddAsync(new() { Successfully = successfully, JobId = queueId});
        await context.SaveChangesAsync();
    }
}
