/*
 * Base loan data that System.Text.Json reads and writes polymorphically. The concrete class is
 * picked from a "$reason" property whose value names one of three derived DTOs.
 */
using Domain.Enums;
using System.Text.Json.Serialization;

namespace Domain.Dto;

/// <summary>
/// JSON that has no "$reason" property is read as a plain LoanDto.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$reason")]
[JsonDerivedType(typeof(LoanDecisionDto), "decision")]
[JsonDerivedType(typeof(LoanCommitteeDto), "committee")]
[JsonDerivedType(typeof(LoanBothDto), "both")]
public class LoanDto
{
    #region basic loan data
    public BasisForLoanEntitlement BasisForLoanEntitlement { get; set; }
    public TypeOfBenefitLoan TypeOfBenefit { get; set; }
    public decimal RequestedAmount { get; set; }
    public DateOnly? RequestedDate { get; set; }
    public int? InstallmentsAmount { get; set; }
    public decimal? MinimalIncome { get; set; }
    public decimal? MaximumIncome { get; set; }
    #endregion
}
