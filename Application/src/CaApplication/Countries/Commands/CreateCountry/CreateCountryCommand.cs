/*
 * Creates a country with its main currency, delegation rates and any additional currencies. The
 * handler upper-cases every requested code and loads the matching currencies in one query, keyed
 * by code. It throws NotFoundException unless the number found equals the number requested. It
 * then builds the country with a single currency option and a single delegation option, links the
 * additional currencies, saves, and returns the new Id.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Countries.Commands.CreateCountry;

public class CreateCountryCommand : IRequest<int>
{
    public string Name { get; set; }
    public string CurrencyCode { get; set; }
    
    public decimal DelegationAllowance { get; set; }
    public decimal DelegationAccommodationLimit { get; set; }
    
    public List<string> AdditionalCurrencyCodes { get; set; } = [];
}

public class CreateCountryCommandHandler : IRequestHandler<CreateCountryCommand, int>
{
    private IAppDbContext _context;

    public CreateCountryCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<int> Handle(CreateCountryCommand request, CancellationToken cancellationToken)
    {
        // The main code is appended to the additional ones, so a code listed twice is counted
        // twice. For example, additional ["eur"] with main "EUR" gives ["EUR","EUR"].
        var codes = request.AdditionalCurrencyCodes
            .Concat(new List<string>{request.CurrencyCode})
            .Select(x => x.ToUpper())
            .ToList();
        
        var currencies = await _context.Currencies
            .Where(x => codes.Contains(x.Code))
            .ToDictionaryAsync(x => x.Code, cancellationToken);

        // Matching counts means every requested code was found. In the doubled-code example, the
        // dictionary holds 1 entry against 2 codes, so the request fails.
        if (currencies.Count != codes.Count)
        {
            throw new NotFoundException("currencies", currencies);
        }
        
        Country country = new()
        {
            Name = request.Name.Trim(),
            CurrencyOptions =
            [
                new()
                {
                    // A DateTime.MinValue start date means no date precedes the option, so it
                    // covers any date.
                    StartDate = DateTime.MinValue,
                    CurrencyId = currencies[request.CurrencyCode.ToUpper()].Id
                }
            ],
            DelegationOptions =
            [
                new()
                {
                    DelegationAccommodationLimit  = request.DelegationAccommodationLimit,
                    DelegationAllowance = request.DelegationAllowance,
                    StartDate = DateTime.MinValue
                }
            ],
            AdditionalCurrencies = currencies
                .Where(x => request.AdditionalCurrencyCodes.Contains(x.Key, StringComparer.OrdinalIgnoreCase))
                .Select(x => x.Value)
                .ToList()
        };

        _context.Countries.Add(country);

        await _context.SaveChangesAsync(cancellationToken);

        return country.Id;
    }
}
