/*
 * Accepts an import day only when it parses as yyyy-MM-dd, is not later than today, and falls on a
 * weekday.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.Currencies.Commands.ImportCurrencies;

public class ImportCurrenciesCommandValidator : AbstractValidator<ImportCurrenciesCommand>
{
    public ImportCurrenciesCommandValidator()
    {
        RuleFor(x => x.Day)
            .NotEmpty().Must(BeAValidDate)
            .WithMessage("Invalid day.");
    }

    private bool BeAValidDate(string value)
    {
        var result = value.ToDateTime("yyyy-MM-dd");
        if (result is null || result > DateTime.Today)
        {
            return false;
        }

        // Saturdays and Sundays fail even for past days, while today itself passes the earlier
        // check.
        if (result.Value.DayOfWeek is DayOfWeek.Sunday or DayOfWeek.Saturday)
        {
            return false;
        }

        return true;
    }
}
