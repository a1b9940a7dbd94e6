/*
 * Holds one country row for import. Besides the empty constructor, it can be built from a
 * CountryResource.
 */
using Application.CaApplication.Countries.Queries.GetCountriesFromLeServer;

namespace Application.CaApplication.Countries.Commands.ImportCountries;

public class ImportCountryModel
{
    public string Country { get; set; }
    public string CurrencyCode { get; set; }
    public decimal Diet { get; set; }
    public decimal AccommodationLimit { get; set; }
    public string StartDate { get; set; }

    public ImportCountryModel()
    {
    }

    /// <summary>
    /// Name and start date are trimmed, the currency code is trimmed and upper-cased, and the
    /// amounts are copied unchanged.
    /// </summary>
    public ImportCountryModel(CountryResource countryResource)
    {
        Country = countryResource.Country.Trim();
        AccommodationLimit = countryResource.AccommodationLimit;
        CurrencyCode = countryResource.CurrencyCode.Trim().ToUpper();
        StartDate = countryResource.StartDate.Trim();
        Diet = countryResource.Diet;
    }
}
