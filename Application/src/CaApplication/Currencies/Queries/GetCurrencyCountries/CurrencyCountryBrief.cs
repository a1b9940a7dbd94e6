/*
 * Holds a name and a code, either of which may be null.
 */
namespace Application.CaApplication.Currencies.Queries.GetCurrencyCountries;

public class CurrencyCountryBrief
{
    public string? Name { get; set; }
    public string? Code { get; set; }
}
