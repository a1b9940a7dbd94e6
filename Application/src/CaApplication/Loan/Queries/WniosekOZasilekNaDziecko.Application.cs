using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Queries {
    /// <summary>
    /// Retrieves whether the applicant is eligible for the ZFSS benefit.
    /// </summary>
    public sealed record GetZfssEligibilityQuery(int ApplicationId, string PotentialOwnerId)
        : IQuery<BenefitEligibilityResponse>;
}
