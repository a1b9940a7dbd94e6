using Application.Core.Jobs;
using Microsoft.Extensions.Caching.Memory;

namespace Infrastructure.Cache;

/// <summary>
/// In-memory queue of jobs waiting or running, with each job's progress, under the derived cache's
/// name. A queued item is any object with a Guid Id and a Guid CompanyId; it is read dynamically,
/// so the queue types of every kind of job can share this class.
/// </summary>
internal abstract class JobQueueCache : IJobQueueCache
{
    private sealed class Entry
    {
        public dynamic Item { get; init; }
        public byte Progress { get; set; }
    }

    protected readonly ReaderWriterLockSlim MemoryCacheLock = new();
    private readonly MemoryCache _cache = new(new MemoryCacheOptions());

    protected abstract string GetCacheName();

    public abstract Guid Enqueue(IEnqueueArgs args);

    private Dictionary<Guid, Entry> Entries => _cache.GetOrCreate(GetCacheName(), _ => new Dictionary<Guid, Entry>())!;

    private static Guid ToGuid<TKey>(TKey jobId) => jobId is Guid guid ? guid : Guid.Parse(jobId!.ToString()!);

    /// <summary>
    /// The queued items; callers hold MemoryCacheLock while they read it.
    /// </summary>
    protected IEnumerable<dynamic> GetCache() => Entries.Values.Select(e => e.Item).ToList();

    protected void Add(dynamic queue)
    {
        MemoryCacheLock.EnterWriteLock();
        try
        {
            Entries[(Guid)queue.Id] = new Entry { Item = queue };
        }
        finally
        {
            MemoryCacheLock.ExitWriteLock();
        }
    }

    /// <summary>
    /// Raises the job's progress to the given share (callers report the share done so far); it
    /// never goes down. An unknown job is ignored.
    /// </summary>
    public void IncreaseProgress(Guid jobId, byte progress)
    {
        MemoryCacheLock.EnterWriteLock();
        try
        {
            if (Entries.TryGetValue(jobId, out var entry))
                entry.Progress = Math.Max(entry.Progress, progress);
        }
        finally
        {
            MemoryCacheLock.ExitWriteLock();
        }
    }

    public void Remove<TKey>(TKey jobId)
    {
        MemoryCacheLock.EnterWriteLock();
        try
        {
            Entries.Remove(ToGuid(jobId));
        }
        finally
        {
            MemoryCacheLock.ExitWriteLock();
        }
    }

    public bool Contains<TKey>(TKey jobId)
    {
        MemoryCacheLock.EnterReadLock();
        try
        {
            return Entries.ContainsKey(ToGuid(jobId));
        }
        finally
        {
            MemoryCacheLock.ExitReadLock();
        }
    }

    /// <summary>
    /// 0 for a job that is not queued.
    /// </summary>
    public byte GetProgress<TKey>(TKey jobId)
    {
        MemoryCacheLock.EnterReadLock();
        try
        {
            return Entries.TryGetValue(ToGuid(jobId), out var entry) ? entry.Progress : (byte)0;
        }
        finally
        {
            MemoryCacheLock.ExitReadLock();
        }
    }
}
