/*
 * Data shapes for a country with its main currency code, a list of extra currency codes and nested
 * delegation amounts; they hold values only and have no logic.
 */
namespace Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;

public class ApplicationCountryBrief
{
    public int Id { get; set; } 
    public string Name { get; set; }
    public string CurrencyCode { get; set; }
    
    public ApplicationCountryDelegationOptionsBrief DelegationOptions { get; set; }
    public List<string> AdditionalCurrencyCodes { get; set; }
}

public class ApplicationCountryDelegationOptionsBrief
{
    /// <summary>
    /// Both amounts are decimal, so they keep exact base-10 values rather than binary
    /// floating-point ones.
    /// </summary>
    public decimal DelegationAllowance { get; set; }
    public decimal DelegationAccommodationLimit { get; set; }
}
