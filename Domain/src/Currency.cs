/*
 * Describes a currency by name and code, with its rates and the countries that list it as
 * additional.
 */
using Domain.Abstractions;

namespace Domain
{
  public class Currency : BaseEntity
  {
    public string Name { get; set; }
    public string Code { get; set; }
    public ICollection<CurrencyRate> Rates { get; set; } = new List<CurrencyRate>();

    public ICollection<Country> AdditionalCountryCurrencies { get; set; } = new List<Country>();
  }
}
