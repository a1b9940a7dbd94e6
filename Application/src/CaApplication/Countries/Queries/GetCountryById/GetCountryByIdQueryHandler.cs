/*
 * Returns one country with the currency code and delegation amounts in force today. For both kinds
 * of dated option, the newest one whose start date is on or before today wins, so future-dated
 * options stay ignored until their day arrives.
 */
using Application.Abstractions;
using Domain;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Countries.Queries.GetCountryById;

public class CountryDelegationOptionsBrief
{
    public decimal DelegationAllowance { get; set; }
    public decimal DelegationAccommodationLimit { get; set; }
}

public class CountryDetailsBrief
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? CurrencyCode { get; set; }
    public CountryDelegationOptionsBrief? DelegationOptions { get; set; }
}

public class GetCountryByIdQueryHandler : IRequestHandler<GetCountryByIdQuery, CountryDetailsBrief>
{
    private readonly IAppDbContext _context;

    public GetCountryByIdQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<CountryDetailsBrief> Handle(GetCountryByIdQuery request, CancellationToken cancellationToken)
    {
        // Read once so both option lookups compare against the same day.
        var today = DateTime.Today;
        return (await _context.Countries.OrderBy(x => x.Name).Select(x => new CountryDetailsBrief
        {
            Id = x.Id,
            Name = x.Name,
            CurrencyCode = x.CurrencyOptions.OrderByDescending(c => c.StartDate).FirstOrDefault(c => c.StartDate <= today)!.Currency!.Code,
            DelegationOptions = x.DelegationOptions.OrderByDescending(c => c.StartDate).Where(c => c.StartDate <= today).Select(c =>
                new CountryDelegationOptionsBrief
                {
                    DelegationAllowance = c.DelegationAllowance,
                    DelegationAccommodationLimit = c.DelegationAccommodationLimit
                }).FirstOrDefault()
        }).FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken))!;
    }
}
