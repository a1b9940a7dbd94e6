/*
 * Records one advance payment asked for on a delegation request: the amount, date and status, and
 * optionally the exchange-office rate, currency rate and country. It links the request it belongs
 * to and, separately, an optional request through which it is accepted. It also owns its change
 * log.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

/// <summary>
/// An advance payment asked for on a delegation request, and the request that accepts it.
/// </summary>
public class UserApplicationDelegationAdvancePayment : BaseAuditableEntity
{
    public decimal DelegationAdvancePayment { get; set; }
    public decimal? CurrencyRateExchangeOffice { get; set; }
    public DateTime Date { get; set; }
    public UserApplicationDelegationAdvancePaymentStatus Status { get; set; }
    public int? CurrencyRateId { get; set; }
    public CurrencyRate? CurrencyRate { get; set; }
    public int? CountryId { get; set; }
    public Country? Country { get; set; }

    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    /// <summary>
    /// Null until an accepting request is linked. This link is kept apart from UserApplicationId
    /// above.
    /// </summary>
    public int? AcceptanceUserApplicationId { get; set; }
    public UserApplication? AcceptanceUserApplication { get; set; }

    public ICollection<UserApplicationDelegationAdvancePaymentChangelog> Changelogs { get; set; } = new List<UserApplicationDelegationAdvancePaymentChangelog>();
}
