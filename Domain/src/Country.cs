/*
 * Describes a country by name, with its dated currency options, dated delegation options and
 * additional currencies; each collection starts empty rather than null.
 */
using Domain.Abstractions;

namespace Domain
{
  public class Country : BaseAuditableEntity
  {
    public ICollection<CountryCurrencyOption> CurrencyOptions { get; set; } = new List<CountryCurrencyOption>();
    public string Name { get; set; }
    public ICollection<CountryDelegationOption> DelegationOptions { get; set; } = new List<CountryDelegationOption>();
    public ICollection<Currency> AdditionalCurrencies { get; set; } = new List<Currency>();
  }
}
