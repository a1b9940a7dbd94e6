/*
 * Imports one currency's exchange rate for a given day from a public rates API and stores it as a
 * Currency with a CurrencyRate. Handle calls GetFromApi, which sends the GET request and queues a
 * CurrencyRequestLog on the shared context without saving it. The handler's own SaveChangesAsync
 * then persists that log together with any new currency or rate, so GetFromApi must run before
 * that save. When the API returns nothing usable, the handler saves only the log and throws
 * SepException. The validator limits Day to a parseable weekday that is not in the future and Code
 * to three characters.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using Domain;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Net.Http.Json;

namespace Application.CaApplication.Currencies.Commands.ImportCurrency;

public class ImportCurrencyCommandHandler(IAppDbContext context) : IRequestHandler<ImportCurrencyCommand, ImportedCurrencyBrief>
{
    private readonly IAppDbContext _context = context;

    public async Task<ImportedCurrencyBrief> Handle(ImportCurrencyCommand request, CancellationToken cancellationToken)
    {
        var response = await GetFromApi(request.Day, request.Code);
        if (response == null || response.Rates.Count == 0)
        {
            // Saving before the throw keeps the request log that GetFromApi queued, so failed
            // calls are still recorded.
            await _context.SaveChangesAsync(cancellationToken);
            throw new SepException("Currency import error. " + request.Code + ";" + request.Day);
        }

        var currencyRate = response.Rates.First();
        // The date string from the API is parsed as yyyy-MM-dd; it becomes both the lookup key and
        // the stored EffectiveDate.
        var effectiveDate = response.Rates[0].EffectiveDate.ToDateTime("yyyy-MM-dd")!.Value;
        var code = response.Code.ToUpper();
        // The filtered Include loads only the rates on effectiveDate, so the Rates.Any() check
        // below asks whether this exact day is already stored and keeps a second save of the same
        // day from adding a duplicate.
        var currencyFromDb = await _context.Currencies.Include(x => x.Rates.Where(r => r.EffectiveDate == effectiveDate))
            .FirstOrDefaultAsync(x => x.Code == code, cancellationToken);
        if (currencyFromDb == null)
        {
            currencyFromDb = new Currency
            {
                Name = response.Currency,
                Code = response.Code
            };

            _context.Currencies.Add(currencyFromDb);
        }

        // A rate is added only when none exists for that date, whether the currency was found or
        // has just been created.
        if (!currencyFromDb.Rates.Any())
        {
            currencyFromDb.Rates.Add(new CurrencyRate
            {
                Mid = currencyRate.Mid,
                EffectiveDate = effectiveDate,
                No = currencyRate.No,
            });
        }

        await _context.SaveChangesAsync(cancellationToken);
        return new ImportedCurrencyBrief
        {
            Name = currencyFromDb.Name,
            Code = currencyFromDb.Code,
            Mid = currencyRate.Mid,
            EffectiveDate = effectiveDate,
            CurrencyRateId = currencyFromDb.Rates.First().Id
        };
    }

    /// <summary>
    /// Returns the parsed body on success, or null on a non-success status; the queued log records
    /// the URL and status and either the first rate's No or the raw error body.
    /// </summary>
    private async Task<NpbByCodeResponse?> GetFromApi(string day, string code)
    {
        var url = "http://api.nbp.pl/api/exchangerates/rates/a/" + code.ToUpper() + "/" + day;

        using var client = new HttpClient();
        using var request = new HttpRequestMessage(
            HttpMethod.Get,
            url);
        using var response = await client.SendAsync(request);

        var requestLog = new CurrencyRequestLog() { Url = url, Status = (short)response.StatusCode };

        NpbByCodeResponse? content = null;
        if (response.IsSuccessStatusCode)
        {
            content = await response.Content.ReadFromJsonAsync<NpbByCodeResponse>();
            if (content.Rates.Count > 0)
            {
                requestLog.No = content.Rates[0].No;
            }
        }
        else
        {
            var x = await response.Content.ReadAsStringAsync();
            requestLog.Comment = x;
        }
        // Added to the context but not saved here; it is written by the caller's next
        // SaveChangesAsync.
        _context.CurrencyRequestLogs.Add(requestLog);
        return content;
    }
}

public class ImportCurrencyCommandValidator : AbstractValidator<ImportCurrencyCommand>
{
    public ImportCurrencyCommandValidator()
    {
        // A string that parses but falls on a Saturday or Sunday, or lies after today, fails with
        // "Invalid day.".
        RuleFor(x => x.Day).NotEmpty().Must(BeAValidDate).WithMessage("Invalid day.");
        RuleFor(x => x.Code).NotEmpty().Length(3, 3).WithMessage("Invalid code.");
    }

    private bool BeAValidDate(string value)
    {
        var dt = value.ToDateTime("yyyy-MM-dd");
        if (!dt.HasValue) return false;
        if (dt > DateTime.Today) return false;


        if (dt.Value.DayOfWeek == DayOfWeek.Saturday ||
            dt.Value.DayOfWeek == DayOfWeek.Sunday)
            return false;
        return true;
    }
}

public class ImportedCurrencyBrief
{
    public string Name { get; set; }
    public string Code { get; set; }
    public decimal Mid { get; set; }
    public DateTime EffectiveDate { get; set; }
    public int CurrencyRateId { get; set; }
}

public class NpbByCodeResponse
{
    public string Table { get; set; }
    public string Currency { get; set; }
    public string Code { get; set; }
    public List<NpbRates> Rates { get; set; } = [];
}

public class NpbRates
{
    public string No { get; set; }
    public string EffectiveDate { get; set; }
    public decimal Mid { get; set; }
}
