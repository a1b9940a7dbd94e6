/*
 * Adds a listing of a company's payroll queues to the generic job queue cache.
 */
using System.Collections.Generic;

namespace Application.Core.Jobs.Payroll;

public interface IPayrollJobQueueCache : IJobQueueCache
{
    List<PayrollQueue> GetAllPayrollQueues(Guid companyId);
}
