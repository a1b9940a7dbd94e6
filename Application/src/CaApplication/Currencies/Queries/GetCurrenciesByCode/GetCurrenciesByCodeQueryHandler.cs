/*
 * Lists every stored mid rate for one currency code, newest date first, with the date formatted as
 * yyyy-MM-dd. An unknown code gives an empty list rather than an error.
 */
using Application.Abstractions;
using Domain;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Currencies.Queries.GetCurrenciesByCode;

public class CurrencyByCodeBrief
{
    public decimal Mid { get; set; }
    public string EffectiveDate { get; set; }
}

public class GetCurrenciesByCodeQueryHandler(IAppDbContext context) : IRequestHandler<GetCurrenciesByCodeQuery, ICollection<CurrencyByCodeBrief>>
{
    private readonly IAppDbContext _context = context;

    public async Task<ICollection<CurrencyByCodeBrief>> Handle(GetCurrenciesByCodeQuery request, CancellationToken cancellationToken)
    {
        // Trimming and uppercasing let input such as " eur" match a stored "EUR".
        var code = request.Code.ToUpper().Trim();
        return await _context.CurrencyRates
            .Where(x => x.Currency.Code == code)
            .OrderByDescending(x => x.EffectiveDate)
            .Select(x => new CurrencyByCodeBrief
            {
                EffectiveDate = x.EffectiveDate.ToString("yyyy-MM-dd"),
                Mid = x.Mid
            })
            .ToListAsync(cancellationToken);
    }
}

public class GetCurrenciesByCodeQueryValidator : AbstractValidator<GetCurrenciesByCodeQuery>
{
    public GetCurrenciesByCodeQueryValidator()
    {
        // Only emptiness is checked, so codes of any length reach the query.
        RuleFor(x => x.Code).NotEmpty().WithMessage("Invalid code.");
    }
}
