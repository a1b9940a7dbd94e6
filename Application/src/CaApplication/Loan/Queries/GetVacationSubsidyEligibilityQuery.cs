/*
 * Defines a query message carrying one identifier, answered by a BenefitEligibilityResponse.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Queries
{
    public sealed record GetVacationSubsidyEligibilityQuery(string PotentialOwnerId) : IQuery<BenefitEligibilityResponse>;
}
