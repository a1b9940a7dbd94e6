/*
 * Returns one currency's rate for one day, reading it from the database first. When no stored rate
 * matches, it sends ImportCurrencyCommand through the mediator. That command fetches the rate,
 * stores it and returns it, so a later request for the same pair is answered from the database.
 * The validator rejects PLN, unparseable, future, weekend and holiday dates before the handler
 * runs.
 */
using Application.Abstractions;
using Application.CaApplication.Currencies.Commands.ImportCurrency;
using Domain;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Currencies.Queries.GetCurrencyByDay;

public class CurrencyByDayBrief
{
    public string Name { get; set; }
    public string Code { get; set; }
    public decimal Mid { get; set; }
    public string EffectiveDate { get; set; }
    public int CurrencyRateId { get; set; }
}

public class GetCurrencyByDayQueryHandler(IAppDbContext context, ISender mediator) : IRequestHandler<GetCurrencyByDayQuery, CurrencyByDayBrief>
{
    private readonly IAppDbContext _context = context;
    private readonly ISender _mediator = mediator;

    public async Task<CurrencyByDayBrief> Handle(GetCurrencyByDayQuery request, CancellationToken cancellationToken)
    {
        var code = request.Code.ToUpper();
        var d = request.Day.ToDateTime("yyyy-MM-dd");
        // An unparseable day is rejected here as well as in the validator.
        if (!d.HasValue)
            throw new ArgumentNullException("Day");
        var day = d.Value;
        var c = await _context.CurrencyRates
            .Where(x => x.EffectiveDate == day && x.Currency.Code == code)
            .Select(x => new CurrencyByDayBrief
            {
                Code = x.Currency.Code,
                Mid = x.Mid,
                Name = x.Currency.Name,
                EffectiveDate = x.EffectiveDate.ToString("yyyy-MM-dd"),
                CurrencyRateId = x.Id
            }).FirstOrDefaultAsync(cancellationToken);

        if (c == null)
        {
            // The raw Day and Code are passed on because the import command parses and uppercases
            // them itself; its failure exception propagates to the caller.
            var r = await _mediator.Send(new ImportCurrencyCommand(request.Day, request.Code), cancellationToken);
            return new CurrencyByDayBrief
            {
                Name = r.Name,
                Code = r.Code,
                Mid = r.Mid,
                EffectiveDate = r.EffectiveDate.ToString("yyyy-MM-dd"),
                CurrencyRateId = r.CurrencyRateId
            };
        }

        return c;
    }
}

public class GetCurrencyByDayQueryValidator : AbstractValidator<GetCurrencyByDayQuery>
{
    public GetCurrencyByDayQueryValidator()
    {
        RuleFor(x => x.Day).NotEmpty().Must(BeAValidDate).WithMessage("Invalid day.");
        RuleFor(x => x.Code).NotEmpty().Length(3, 3).Must(BeAValidCode).WithMessage("Invalid code.");
    }

    private bool BeAValidCode(string code)
    {
        // Exact comparison: only the string "PLN" is rejected here.
        if (code == "PLN")
            return false;
        return true;
    }

    private bool BeAValidDate(string value)
    {
        var dt = value.ToDateTime("yyyy-MM-dd");
        if (!dt.HasValue) return false;
        // Dates that Holidays.IsHoliday reports as true are refused before the future and weekend
        // checks.
        if (Domain.Common.Holidays.IsHoliday(dt.Value)) return false;
        if (dt > DateTime.Today) return false;

        if (dt.Value.DayOfWeek == DayOfWeek.Saturday || dt.Value.DayOfWeek == DayOfWeek.Sunday)
            return false;

        return true;
    }
}
