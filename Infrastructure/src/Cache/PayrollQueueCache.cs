/*
 * A job queue cache for payroll runs. Enqueue turns typed arguments into a PayrollQueue entry and
 * returns its Id. GetAllPayrollQueues lists one company's entries under the shared read lock.
 */
using Application.Core.Jobs;
using Application.Core.Jobs.Payroll;

namespace Infrastructure.Cache;

internal sealed class PayrollQueueCache : JobQueueCache, IPayrollJobQueueCache
{
    protected override string GetCacheName() => "PayrollQueueCache";

    public override Guid Enqueue(IEnqueueArgs args)
    {
        // Any other IEnqueueArgs type, or null, throws before anything is added.
        var typedArgs = args as PayrollEnqueueArgs ?? throw new Exception("Invalid args");
        var queue = new PayrollQueue(typedArgs.CompanyId, typedArgs.StartDate, typedArgs.EndDate);
        Add(queue);

        return queue.Id;
    }

    public List<PayrollQueue> GetAllPayrollQueues(Guid companyId)
    {
        MemoryCacheLock.EnterReadLock();

        try
        {
            // ToList runs inside the lock, so callers get a snapshot and never enumerate the cache
            // after the lock is released.
            return GetCache().Where(c => c.CompanyId == companyId).Cast<PayrollQueue>().ToList();
        }
        finally
        {
            MemoryCacheLock.ExitReadLock();
        }
    }
}
