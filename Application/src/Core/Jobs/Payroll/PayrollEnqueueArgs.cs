/*
 * Carries the company and date range for enqueuing a payroll job.
 */
namespace Application.Core.Jobs.Payroll;

public class PayrollEnqueueArgs : IEnqueueArgs
{
    public Guid CompanyId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
