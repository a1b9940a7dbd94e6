/*
 * Imports one day's exchange rates from the NBP API tables A and B into currencies and their dated
 * rates. Handle calls GetFromNbpApi once per table; each call queues a CurrencyRequestLog on the
 * shared context and returns the parsed tables, or null on a non-success status. For each returned
 * response, unknown currency codes become new currencies, and a rate is added only where none is
 * stored for that response's effective date. The single SaveChangesAsync at the end writes logs,
 * currencies and rates together.
 */
using Domain;
using Domain.Helpers;
using MediatR;
using Application.Abstractions;
using Application.Core;
using Microsoft.EntityFrameworkCore;
using System.Net.Http.Json;

namespace Application.CaApplication.Currencies.Commands.ImportCurrencies;

public class ImportCurrenciesCommandHandler : IRequestHandler<ImportCurrenciesCommand>
{
    private IAppDbContext _context;
    private IHttpClientService _httpClientService;
    public ImportCurrenciesCommandHandler(IAppDbContext context, IHttpClientService httpClientService)
    {
        _context = context;
        _httpClientService = httpClientService;
    }

    public async Task Handle(ImportCurrenciesCommand request, CancellationToken cancellationToken)
    {
        // Tables A and B are fetched one after another; each call adds its own request log, and all
        // changes are saved together at the end.
        var requests = new[]
        {
            await GetFromNbpApi(request.Day, NbpTable.A),
            await GetFromNbpApi(request.Day, NbpTable.B),
        };

        foreach (var response in requests)
        {
            // A failed fetch yields null, so that table contributes only its request log.
            if (response != null)
            {
                // The first table's effective date is used for every table and rate in this
                // response.
                DateTime effectiveDate = response[0].EffectiveDate.ToDateTime("yyyy-MM-dd").Value;
                // The filtered Include loads only the rates on that effective date, so each
                // currency's Rates holds only what is already stored for this day.
                List<Currency> currencies = await _context.Currencies
                    .Include(x => x.Rates.Where(r => r.EffectiveDate == effectiveDate))
                    .ToListAsync(cancellationToken);

                foreach (var table in response)
                {
                    foreach (var currencyFromApi in table.Rates)
                    {
                        // Currencies are matched by code; an unmatched code creates a currency
                        // named from the API and tracked for insertion.
                        Currency currency = currencies.FirstOrDefault(x => x.Code == currencyFromApi.Code);
                        if (currency == null)
                        {
                            currency = new Currency
                            {
                                Name = currencyFromApi.Currency,
                                Code = currencyFromApi.Code,
                            };
                            _context.Currencies.Add(currency);
                        }

                        // Existing rates for this day are left unchanged, so importing the same
                        // day again adds no second rate to a currency that already has one.
                        if (currency.Rates.Count == 0)
                        {
                            currency.Rates.Add(new CurrencyRate
                            {
                                EffectiveDate = effectiveDate,
                                Mid = currencyFromApi.Mid,
                                No = table.No
                            });
                        }
                    }
                }
            }
        }

        await _context.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Fetches one table for the given day and records the call as a request log without saving it.
    /// </summary>
    private async Task<List<NbpResponse>> GetFromNbpApi(string day, NbpTable table = NbpTable.A)
    {
        var url = "https://api.nbp.pl/api/exchangerates/tables/" + (table == NbpTable.A ? "a" : "b") + "/" + day;
        HttpClient httpClient = _httpClientService.CreateClient();
        using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
        using HttpResponseMessage response = await httpClient.SendAsync(request);
        // The HTTP status is stored as a short, for example 200 or 404.
        var requestLog = new CurrencyRequestLog
        {
            Url = url,
            Status = (short)response.StatusCode
        };

        List<NbpResponse> content = null;

        // On success the log keeps the first table's number; otherwise it keeps the response body
        // as its comment.
        if (response.IsSuccessStatusCode)
        {
            content = await response.Content.ReadFromJsonAsync<List<NbpResponse>>();
            requestLog.No = content[0].No;
        }
        else
        {
            string errorBody = await response.Content.ReadAsStringAsync();
            requestLog.Comment = errorBody;
        }

        _context.CurrencyRequestLogs.Add(requestLog);

        return content;
    }
}
