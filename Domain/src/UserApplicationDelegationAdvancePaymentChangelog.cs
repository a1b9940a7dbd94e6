using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

/// <summary>
/// One change of a delegation advance payment, with the amount and rate it had then.
/// </summary>
public class UserApplicationDelegationAdvancePaymentChangelog : BaseAuditableEntity
{
    public decimal DelegationAdvancePayment { get; set; }
    public decimal? CurrencyRateExchangeOffice { get; set; }
    public string? Note { get; set; }
    public DateTime Date { get; set; }
    public UserApplicationDelegationAdvancePaymentStatus Status { get; set; }

    public int UserApplicationDelegationAdvancePaymentId { get; set; }
    public UserApplicationDelegationAdvancePayment UserApplicationDelegationAdvancePayment { get; set; }
}
