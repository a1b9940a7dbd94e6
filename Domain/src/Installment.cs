/*
 * Loan installment with its status, due date, amount owed and amount paid; Loan is left out of
 * JSON output.
 */
using Domain.Abstractions;
using Domain.Enums;
using System.Text.Json.Serialization;

namespace Domain;

public class Installment : BaseAuditableEntity
{
    [JsonIgnore] public Loan Loan { get; set; }
    public int LoanId { get; set; }
    public InstallmentStatus Status { get; set; }
    public DateOnly Date { get; set; }
    public decimal Amount { get; set; }
    public decimal PayedAmount { get; set; }
    /// <summary>
    /// For example, Amount 500 with PayedAmount 200 gives 300, and an overpayment gives a negative
    /// value.
    /// </summary>
    public decimal ToPay => Amount - PayedAmount;
}
