using Hangfire.Client;
using Hangfire.Common;
using Hangfire.States;
using Hangfire.Storage;

namespace Application.Core.Repositories.Job.Attributes.Filters;

/// <summary>
/// Hangfire filter: a job (same method, same arguments) is not created again while an earlier
/// one is still queued, scheduled or processing. The mark is dropped when that job succeeds,
/// fails or is deleted.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public class DisableMultipleQueuedItemsFilterAttribute : JobFilterAttribute, IClientFilter, IApplyStateFilter
{
    private static readonly TimeSpan LockTimeout = TimeSpan.FromSeconds(10);

    /// <summary>
    /// A mark older than this is taken as left behind by a stopped server.
    /// </summary>
    public int FingerprintTimeoutMinutes { get; set; } = 24 * 60;

    public void OnCreating(CreatingContext context)
    {
        var key = GetFingerprintKey(context.Job);

        using (context.Connection.AcquireDistributedLock(key + ":lock", LockTimeout))
        {
            var entries = context.Connection.GetAllEntriesFromHash(key);
            if (entries != null
                && entries.TryGetValue("Timestamp", out var stamp)
                && DateTimeOffset.TryParse(stamp, out var created)
                && DateTimeOffset.UtcNow - created < TimeSpan.FromMinutes(FingerprintTimeoutMinutes))
            {
                context.Canceled = true;
                return;
            }

            context.Connection.SetRangeInHash(key, new Dictionary<string, string>
            {
                ["Timestamp"] = DateTimeOffset.UtcNow.ToString("o")
            });
        }
    }

    public void OnCreated(CreatedContext context)
    {
        // The job could not be stored: drop the mark so a later call can create it.
        if (context.BackgroundJob == null && !context.Canceled)
            RemoveFingerprint(context.Connection, context.Job);
    }

    public void OnStateApplied(ApplyStateContext context, IWriteOnlyTransaction transaction)
    {
        if (context.NewState is SucceededState || context.NewState is FailedState || context.NewState is DeletedState)
            transaction.RemoveHash(GetFingerprintKey(context.BackgroundJob.Job));
    }

    public void OnStateUnapplied(ApplyStateContext context, IWriteOnlyTransaction transaction)
    {
    }

    private static void RemoveFingerprint(IStorageConnection connection, Hangfire.Common.Job job)
    {
        var key = GetFingerprintKey(job);
        using (connection.AcquireDistributedLock(key + ":lock", LockTimeout))
        using (var transaction = connection.CreateWriteTransaction())
        {
            transaction.RemoveHash(key);
            transaction.Commit();
        }
    }

    private static string GetFingerprintKey(Hangfire.Common.Job job)
    {
        var args = string.Join(",", job.Args.Select(a => a == null ? "null" : SerializationHelper.Serialize(a)));
        return $"fingerprint:{job.Type.FullName}.{job.Method.Name}({args})";
    }
}
