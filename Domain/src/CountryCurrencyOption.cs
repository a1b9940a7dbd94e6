/*
 * Assigns a currency to a country from a start date; the currency id is nullable, so an option may
 * name no currency.
 */
using Domain.Abstractions;

namespace Domain
{
  public class CountryCurrencyOption : BaseAuditableEntity
  {
    public int CountryId { get; set; }
    public Country Country { get; set; }
    public int? CurrencyId { get; set; }
    public Currency Currency { get; set; }
    public DateTime StartDate { get; set; }
  }
}
