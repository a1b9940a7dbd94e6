/*
 * Records one extra cost of a delegation leg: its name, amount, optional day and country. It also
 * says whether the cost was paid by card, and how much of it. Currency handling is chosen by
 * CurrencyMode, with an optional mid rate or a linked CurrencyRate.
 */
using Domain.Enums;

namespace Domain.Delegations;

/// <summary>
/// Another cost of a delegation leg, optionally paid by card.
/// </summary>
public class DelegationTripOther
{
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal Cost { get; set; }
    public bool CardPay { get; set; }
    public decimal CardPayValue { get; set; }
    public DateTime? Day { get; set; }
    public CurrencyMode CurrencyMode { get; set; }
    public decimal? CurrencyMid { get; set; }
    public int? CurrencyRateId { get; set; }
    public CurrencyRate? CurrencyRate { get; set; }
    public int? CountryId { get; set; }
    public Country? Country { get; set; }

    /// <summary>
    /// Nullable, so a cost can exist without being tied to a leg.
    /// </summary>
    public int? DelegationTripId { get; set; }
    public DelegationTrip? DelegationTrip { get; set; }
}
