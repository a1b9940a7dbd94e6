/*
 * Validates each entry of the import list. Name and currency code must be non-empty, diet and
 * accommodation limit must be above zero, and the start date must be blank or parse as yyyy-MM-dd.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.Countries.Commands.ImportCountries;

public class ImportCountriesCommandValidator : AbstractValidator<ImportCountriesCommand>
{
    public ImportCountriesCommandValidator()
    {
        RuleForEach(x => x.Countries).ChildRules(child =>
        {
            child.RuleFor(c => c.Country)
                .NotEmpty()
                .WithMessage("Invalid country name");
            child.RuleFor(c => c.CurrencyCode)
                .NotEmpty()
                .WithMessage("Invalid currency code");
            child.RuleFor(c => c.Diet)
                .GreaterThan(0)
                .WithMessage("Diet must be greater than zero");
            child.RuleFor(c => c.StartDate)
                .Must(BeAValidDate)
                .WithMessage("Invalid start date");
            child.RuleFor(c => c.AccommodationLimit)
                .GreaterThan(0)
                .WithMessage("AccommodationLimit must be greater than zero");
        });
    }

    /// <summary>
    /// Unlike the shared base validator's check, null or whitespace dates pass here, so an entry
    /// may omit its start date. Only non-blank text has to parse.
    /// </summary>
    private bool BeAValidDate(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return true;
        }

        var date = value.ToDateTime("yyyy-MM-dd");
        if (date == null)
        {
            return false;
        }

        return true;
    }
}
