/*
 * Loads the countries linked to one application, ordered by country name, and maps each to a brief
 * holding its identity, currencies and the delegation rates in force today. Rows with no country
 * set are skipped, and the whole projection runs as a single database query.
 */
using Application.Abstractions;
using Microsoft.EntityFrameworkCore;
using MediatR;

namespace Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;

public class GetApplicationCountriesQueryHandler : IRequestHandler<GetApplicationCountriesQuery, ICollection<ApplicationCountryBrief>>
{
  private readonly IAppDbContext _context;
  
  public GetApplicationCountriesQueryHandler(IAppDbContext context) => _context = context;

  public async Task<ICollection<ApplicationCountryBrief>> Handle(GetApplicationCountriesQuery request, CancellationToken cancellationToken)
  {
    // Read once so that the currency and delegation lookups both use the same cutoff.
    var today = DateTime.Today;

    // Each lookup takes the option with the latest start date not after today. With one option
    // from last year and one starting next month, last year's is used.
    var entities = await _context.ApplicationCountries
      .Where(x => x.ApplicationId == request.ApplicationId)
      .Where(x => x.CountryId.HasValue)
      .OrderBy(x => x.Country.Name)
      .Select(x => new ApplicationCountryBrief
      {
        Id = x.Country.Id,
        Name = x.Country.Name,
        CurrencyCode = x.Country.CurrencyOptions.OrderByDescending(c => c.StartDate).Where(c => c.StartDate <= today).FirstOrDefault().Currency.Code,
        AdditionalCurrencyCodes = x.Country.AdditionalCurrencies.Select(c => c.Code).ToList(),
        DelegationOptions = x.Country.DelegationOptions.OrderByDescending(c => c.StartDate).Where(c => c.StartDate <= today).Select(c => new ApplicationCountryDelegationOptionsBrief
        {
          DelegationAllowance = c.DelegationAllowance,
          DelegationAccommodationLimit = c.DelegationAccommodationLimit
        }).FirstOrDefault()
      })
      .ToListAsync(cancellationToken);

    return entities;
  }
}
