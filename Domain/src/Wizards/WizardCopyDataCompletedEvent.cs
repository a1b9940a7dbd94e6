/*
 * Signals that wizard data copying finished for the given company ids, stored as passed.
 */
using Domain.Abstractions;

namespace Domain.Wizards;

public class WizardCopyDataCompletedEvent : BaseEvent
{
    public readonly IEnumerable<Guid> CompanyIds;

    public WizardCopyDataCompletedEvent(IEnumerable<Guid> companyIds)
    {
        CompanyIds = companyIds;
    }
}
