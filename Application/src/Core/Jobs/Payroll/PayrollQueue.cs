using Domain.Abstractions;

namespace Application.Core.Jobs.Payroll;

/// <summary>
/// A payroll import waiting or running for one company and period; its text form is its id.
/// </summary>
public class PayrollQueue : IDates
{
    public PayrollQueue(Guid companyId, DateTime startDate, DateTime endDate)
    {
        Id = Guid.NewGuid();
        CompanyId = companyId;
        StartDate = startDate;
        EndDate = endDate;
    }

    public Guid Id { get; }
    public Guid CompanyId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    public override string ToString() => Id.ToString();
}
