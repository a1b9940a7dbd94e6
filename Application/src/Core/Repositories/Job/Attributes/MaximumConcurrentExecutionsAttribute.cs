/*
 * Each run of a job method holds one of a fixed set of distributed locks, named after that method,
 * for its whole execution. OnPerforming stores the acquired handle in the run's context Items.
 * OnPerformed removes and disposes it, and that is the only place a slot is freed.
 */
using System.Diagnostics;
using Hangfire.Common;
using Hangfire.Server;

namespace Application.Core.Repositories.Job.Attributes;

/// <summary>
/// Hangfire server filter: at most <c>maxConcurrentJobs</c> runs of the same method at once.
/// A run waits for a free slot up to <c>timeoutInSeconds</c>, trying again every
/// <c>pollingIntervalInSeconds</c>; when none frees up, the run fails instead of running in parallel.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public class MaximumConcurrentExecutionsAttribute : JobFilterAttribute, IServerFilter
{
    /// <summary>
    /// Items key that OnPerforming and OnPerformed share to hand over the lock handle.
    /// </summary>
    private const string LockKey = "MaximumConcurrentExecutions.Lock";

    private readonly int _maxConcurrentJobs;
    private readonly int _timeoutInSeconds;
    private readonly int _pollingIntervalInSeconds;

    public MaximumConcurrentExecutionsAttribute(int maxConcurrentJobs, int timeoutInSeconds = 60, int pollingIntervalInSeconds = 1)
    {
        if (maxConcurrentJobs <= 0) throw new ArgumentOutOfRangeException(nameof(maxConcurrentJobs));
        if (timeoutInSeconds < 0) throw new ArgumentOutOfRangeException(nameof(timeoutInSeconds));
        if (pollingIntervalInSeconds <= 0) throw new ArgumentOutOfRangeException(nameof(pollingIntervalInSeconds));

        _maxConcurrentJobs = maxConcurrentJobs;
        _timeoutInSeconds = timeoutInSeconds;
        _pollingIntervalInSeconds = pollingIntervalInSeconds;
    }

    public void OnPerforming(PerformingContext context)
    {
        // Slots are keyed by type and method name only, so overloads share slots; a maximum of 2
        // yields locks suffixed :0 and :1.
        var resource = $"maxconcurrent:{context.BackgroundJob.Job.Type.FullName}.{context.BackgroundJob.Job.Method.Name}";
        var stopwatch = Stopwatch.StartNew();

        while (true)
        {
            for (var slot = 0; slot < _maxConcurrentJobs; slot++)
            {
                try
                {
                    // With a zero timeout a held slot fails at once, and the catch moves on to the
                    // next slot.
                    var handle = context.Connection.AcquireDistributedLock($"{resource}:{slot}", TimeSpan.Zero);
                    context.Items[LockKey] = handle;
                    return;
                }
                catch (Exception)
                {
                    // The slot is taken: try the next one.
                }
            }

            // The timeout is checked only after a full pass, so a zero timeout still tries every
            // slot once.
            if (stopwatch.Elapsed.TotalSeconds >= _timeoutInSeconds)
                throw new TimeoutException($"No free execution slot for {resource} within {_timeoutInSeconds} s.");

            // Sleeps one polling interval but wakes early on server shutdown, then throws if the
            // run was cancelled.
            context.CancellationToken.ShutdownToken.WaitHandle.WaitOne(TimeSpan.FromSeconds(_pollingIntervalInSeconds));
            context.CancellationToken.ThrowIfCancellationRequested();
        }
    }

    public void OnPerformed(PerformedContext context)
    {
        if (context.Items.TryGetValue(LockKey, out var handle) && handle is IDisposable disposable)
        {
            context.Items.Remove(LockKey);
            disposable.Dispose();
        }
    }
}
