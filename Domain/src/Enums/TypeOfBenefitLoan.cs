/*
 * Benefit and loan kinds numbered 1–9. No member is 0, so default(TypeOfBenefitLoan) has no name.
 */
namespace Domain.Enums;

public enum TypeOfBenefitLoan
{
    NonRefundable = 1,
    RefinancingChildrenHolidays = 2,
    FinancingRecreation = 3,
    SpringBenefits = 4,
    WinterBenefits = 5,
    LoanForHousingPurposes = 6,
    Other = 7,
    VacationSubsidy = 8,
    ToBeReturnedPeriodically = 9
}
