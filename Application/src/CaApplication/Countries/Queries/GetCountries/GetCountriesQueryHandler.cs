/*
 * Lists every country as an id and name pair, sorted alphabetically by name.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Countries.Queries.GetCountries;
/// <summary>
/// Slim list item; because the Select runs inside the database query, only Id and Name are read and
/// the currency and delegation option collections are never loaded.
/// </summary>
public class CountryBrief
{
    public int Id { get; set; }
    public string? Name { get; set; }
}

public class GetCountriesQueryHandler : IRequestHandler<GetCountriesQuery, ICollection<CountryBrief>>
{
    private readonly IAppDbContext _context;

    public GetCountriesQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<ICollection<CountryBrief>> Handle(GetCountriesQuery request, CancellationToken cancellationToken)
    {
        return await _context.Countries.OrderBy(x => x.Name).Select(x => new CountryBrief
        {
            Id = x.Id,
            Name = x.Name
        }).ToListAsync(cancellationToken);
    }
}
