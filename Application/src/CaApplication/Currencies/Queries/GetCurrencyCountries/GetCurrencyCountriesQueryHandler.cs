/*
 * Returns each distinct code and name pair among stored currencies, ordered by code.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Currencies.Queries.GetCurrencyCountries;

public class GetCurrencyCountriesQueryHandler(IAppDbContext context) :
    IRequestHandler<GetCurrencyGroupedByCodeQuery, ICollection<CurrencyCountryBrief>>
{
    private readonly IAppDbContext _context = context;

    public async Task<ICollection<CurrencyCountryBrief>> Handle(GetCurrencyGroupedByCodeQuery request, CancellationToken cancellationToken)
    {
        return await _context.Currencies
            .GroupBy(x => new CurrencyCountryBrief { Code = x.Code, Name = x.Name })
            .Select(x => x.Key)
            .OrderBy(x => x.Code).ToListAsync(cancellationToken);
    }
}
