/*
 * Record holding one boolean that states whether eligibility was granted.
 */
namespace Application.CaApplication.Loan.Queries;

public sealed record BenefitEligibilityResponse(bool Eligible);
