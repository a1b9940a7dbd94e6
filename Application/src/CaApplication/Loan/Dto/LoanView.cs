/*
 * Defines read models for loans. LoanView holds a loan with its installments and bank details,
 * LoanReportView adds person data and installment totals, and LoanViewListItem is a mutable list
 * row. LoanViewMapper is a Mapperly source-generated mapper: its extra method parameters fill
 * target properties with matching names, Loan.Number is mapped to BenefitNumber, and an
 * installment's LastModified becomes PayDate. With deep cloning off, referenced objects may be
 * shared with the source entity instead of copied.
 */
using System.Text.Json.Serialization;
using Domain;
using Domain.Common;
using Domain.ComplexTypes;
using Domain.Enums;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.Loan.Dto;

public class LoanView
{
    public int UserApplicationId { get; init; }

    public BasisForLoanEntitlement BasisForLoanEntitlement { get; init; }

    public TypeOfBenefitLoan TypeOfBenefit { get; init; }

    public decimal RequestedAmount { get; init; }

    public DateOnly? RequestedDate { get; init; }

    public decimal? CommitteeRecommendedAmount { get; init; }

    public decimal? TotalAmount { get; init; }

    public LoanStatus Status { get; init; }

    public DateOnly? ApplicationDate { get; init; }

    public decimal PaymentAmount { get; init; }

    public int? InstallmentsAmount { get; init; }

    /// <summary>
    /// LoanReportView's computed members read this list directly and expect it to be set.
    /// </summary>
    public IReadOnlyList<InstallmentView> Installments { get; init; }

    public OrdinalNumber BenefitNumber { get; init; }

    public bool Settled { get; init; }

    public decimal? MinimalIncome { get; init; }

    public decimal? MaximumIncome { get; init; }
    
    // Extended data
    public string BankAccountNumber { get; init; }
    
    public DateOnly? PayoutDate { get; init; }
    
    /// <summary>
    /// Omitted from serialized JSON whenever it is null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BenefitManagementRoles ManagementRoles { get; init; }
}

public class LoanReportView : LoanView
{
    public string DisplayName { get; init; }
    public string Pesel { get; init; }

    /// <summary>
    /// Null when there are no installments; otherwise the count of Payed installments. For example,
    /// three installments with two Payed give 2 here and 1 unsettled.
    /// </summary>
    public int? SettledInstallments => Installments.Count > 0
        ? Installments.Count(x => x.Status == InstallmentStatus.Payed)
        : null;

    /// <summary>
    /// Counts every status other than Payed, Expired included.
    /// </summary>
    public int? UnsettledInstallments => Installments.Count > 0
        ? Installments.Count(x => x.Status != InstallmentStatus.Payed)
        : null;
    
    /// <summary>
    /// Unlike the counts, this gives 0 rather than null when there are no installments.
    /// </summary>
    public decimal TotalPayed => Installments.Sum(x => x.PayedAmount);

    /// <summary>
    /// True as soon as a single installment is Expired.
    /// </summary>
    public bool Expired => Installments.Any(x => x.Status == InstallmentStatus.Expired);
}

public class InstallmentView
{
    public int Id { get; init; }
    public InstallmentStatus Status { get; init; }
    public DateOnly Date { get; init; }
    public decimal Amount { get; init; }
    public decimal PayedAmount { get; init; }
    public decimal ToPay { get; init; }
    public DateTime? PayDate { get; init; }
}

[Mapper(UseDeepCloning = false)]
public static partial class LoanViewMapper
{
    [MapProperty(nameof(Domain.Loan.Number), nameof(LoanView.BenefitNumber))]
    public static partial LoanView ToView(this Domain.Loan source, string bankAccountNumber, BenefitManagementRoles managementRoles);
    
    /// <summary>
    /// Same mapping as above, but without a management-roles parameter.
    /// </summary>
    [MapProperty(nameof(Domain.Loan.Number), nameof(LoanView.BenefitNumber))]
    public static partial LoanView ToView(this Domain.Loan source, string bankAccountNumber);
    
    [MapProperty(nameof(Domain.Loan.Number), nameof(LoanView.BenefitNumber))]
    public static partial LoanReportView ToReportView(this Domain.Loan source, string bankAccountNumber, string displayName, string pesel);
    
    /// <summary>
    /// The date an installment was last modified is exposed as its pay date.
    /// </summary>
    [MapProperty(nameof(Installment.LastModified), nameof(InstallmentView.PayDate))]
    public static partial InstallmentView ToView(this Domain.Installment source);
}

public class LoanViewListItem
{
    public int UserApplicationId { get; set; }

    public BasisForLoanEntitlement BasisForLoanEntitlement { get; set; }

    public TypeOfBenefitLoan TypeOfBenefit { get; set; }

    public decimal RequestedAmount { get; set; }

    /// <summary>
    /// Not nullable here, unlike RequestedDate in LoanView.
    /// </summary>
    public DateOnly RequestedDate { get; set; }

    public decimal? CommitteeRecommendedAmount { get; set; }

    public decimal? TotalAmount { get; set; }

    public LoanStatus Status { get; set; }

    public DateOnly? ApplicationDate { get; set; }

    public decimal PaymentAmount { get; set; }

    public int? InstallmentsAmount { get; set; }

    public bool Settled { get; set; }

    public string Number { get; set; }

    public decimal? MinimalIncome { get; set; }

    public decimal? MaximumIncome { get; set; }

    /// <summary>
    /// Starts as an empty sequence, so a list item never has null installments unless one is
    /// assigned.
    /// </summary>
    public IEnumerable<InstallmentView> Installments { get; set; } = [];
}
