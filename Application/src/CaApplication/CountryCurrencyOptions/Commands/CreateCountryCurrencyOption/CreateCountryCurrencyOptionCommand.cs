/*
 * Adds one dated currency option to a country and returns its new id. The handler upper-cases the
 * requested code, looks the currency up without tracking, throws NotFoundException with the code
 * as sent when none matches, then inserts the option by foreign keys and saves.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.CountryCurrencyOptions.Commands.CreateCountryCurrencyOption;

public class CreateCountryCurrencyOptionCommand : IRequest<int>
{
    public int CountryId { get; set; }
    public string? CurrencyCode { get; set; }
    public string? StartDate { get; set; }
}

public class CreateCountryCurrencyCommandHandler : IRequestHandler<CreateCountryCurrencyOptionCommand, int>
{
    private readonly IAppDbContext _context;

    public CreateCountryCurrencyCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<int> Handle(CreateCountryCurrencyOptionCommand request, CancellationToken cancellationToken)
    {
        var code = request.CurrencyCode!.ToUpper();
        var currency = await _context.Currencies.AsNoTracking().FirstOrDefaultAsync(x => x.Code == code, cancellationToken);

        if (currency == null)
        {
            throw new NotFoundException("currency", request.CurrencyCode!);
        }

        // Only CurrencyId is set, not the Currency navigation, so the untracked currency is never
        // attached; CountryId is not checked here. The ! on the parsed date relies on
        // BeAValidDate.
        var entity = new CountryCurrencyOption
        {
            CurrencyId = currency.Id,
            StartDate = request.StartDate!.ToDateTime("yyyy-MM-dd")!.Value,
            CountryId = request.CountryId
        };

        _context.CountryCurrencyOptions.Add(entity);

        await _context.SaveChangesAsync(cancellationToken);

        // The generated key is filled into entity.Id by SaveChangesAsync.
        return entity.Id;
    }
}

public class CreateCountryCurrencyOptionCommandValidator : AbstractValidator<CreateCountryCurrencyOptionCommand>
{
    public CreateCountryCurrencyOptionCommandValidator()
    {
        // Length is checked before upper-casing, so 'eur' passes and the handler looks it up as
        // 'EUR'.
        RuleFor(x => x.CurrencyCode).NotEmpty().MaximumLength(3).WithMessage("Invalid currency code.");
        RuleFor(x => x.StartDate).NotEmpty().Must(BeAValidDate).WithMessage("Invalid start date.");
        RuleFor(x => x.CountryId).GreaterThan(0).WithMessage("Invalid id.");
    }

    /// <summary>
    /// Uses the same helper and format as the handler, so an accepted value makes the handler's
    /// .Value succeed.
    /// </summary>
    private bool BeAValidDate(string? value)
    {
        return value!.ToDateTime("yyyy-MM-dd") != null;
    }
}
