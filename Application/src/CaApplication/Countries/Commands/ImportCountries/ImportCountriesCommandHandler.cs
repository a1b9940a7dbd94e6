/*
 * Imports rows of country, currency code, allowance, accommodation limit and start date, creating
 * missing currencies and countries and inserting or updating each country's dated currency and
 * delegation options. All countries with their options and all currencies are loaded into memory
 * first, every row is matched against those lists, and one SaveChangesAsync at the end writes
 * everything.
 */
using Application.Abstractions;
using Domain;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Application.CaApplication.Countries.Commands.ImportCountries;

public class ImportCountriesCommandHandler : IRequestHandler<ImportCountriesCommand>
{
    private readonly IAppDbContext _context;

    public ImportCountriesCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(ImportCountriesCommand request, CancellationToken cancellationToken)
    {
        var countries = await _context.Countries
            .Include(x => x.DelegationOptions)
            .Include(x => x.CurrencyOptions)
            .ToListAsync(cancellationToken);

        var currencies = await _context.Currencies.ToListAsync(cancellationToken);
        var createdCountries = new List<Country>();

        foreach (var requestCountry in request.Countries)
        {
            var currency = currencies.FirstOrDefault(x => x.Code == requestCountry.CurrencyCode);

            // An unknown code creates a currency named after its code; adding it to the local list
            // makes later rows with that code reuse this instance. It is never added to the
            // context directly, only linked through currencyOption.Currency.
            if (currency == null)
            {
                currency = new Currency
                {
                    Code = requestCountry.CurrencyCode,
                    Name = requestCountry.CurrencyCode
                };
                currencies.Add(currency);
            }

            var country = countries.FirstOrDefault(x => x.Name == requestCountry.Country);

            // Names match exactly; a new country goes into both lists so repeat rows update the
            // same object, while createdCountries holds only what AddRange must insert.
            if (country == null)
            {
                country = new Country
                {
                    Name = requestCountry.Country
                };

                createdCountries.Add(country);
                countries.Add(country);
            }

            // An unparsable start date becomes DateTime.MinValue, so all such rows for a country
            // share one option.
            var startDate = requestCountry.StartDate.ToDateTime("yyyy-MM-dd") ?? DateTime.MinValue;

            // Options are keyed by start date: a row whose date already exists overwrites that
            // option, so re-importing the same data changes nothing.
            var currencyOption = country.CurrencyOptions.FirstOrDefault(x => x.StartDate == startDate);

            if (currencyOption == null)
            {
                currencyOption = new CountryCurrencyOption();
                country.CurrencyOptions.Add(currencyOption);
            }

            currencyOption.Currency = currency;
            currencyOption.StartDate = startDate;
            var delegationOption = country.DelegationOptions.FirstOrDefault(x => x.StartDate == startDate);

            if (delegationOption == null)
            {
                delegationOption = new CountryDelegationOption();
                country.DelegationOptions.Add(delegationOption);
            }

            delegationOption.StartDate = startDate;
            delegationOption.DelegationAllowance = requestCountry.Diet;
            delegationOption.DelegationAccommodationLimit = requestCountry.AccommodationLimit;
        }

        if (createdCountries.Count > 0)
        {
            _context.Countries.AddRange(createdCountries);
        }

        await _context.SaveChangesAsync(cancellationToken);
    }
}
