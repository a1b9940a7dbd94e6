/*
 * Checks a new country delegation option: CountryId must be positive, and StartDate must be
 * non-empty and readable in yyyy-MM-dd form.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.CountryDelegationOptions.Commands.CreateCountryDelegationOption;

public class CreateCountryDelegationOptionCommandValidator : AbstractValidator<CreateCountryDelegationOptionCommand>
{
    public CreateCountryDelegationOptionCommandValidator()
    {
        RuleFor(x => x.CountryId).GreaterThan(0).WithMessage("Invalid id");
        // WithMessage attaches only to the Must check, so an empty StartDate fails NotEmpty with
        // its default message.
        RuleFor(x => x.StartDate).NotEmpty().Must(BeAValidDate).WithMessage("Invalid start date.");
    }

    private bool BeAValidDate(string value)
    {
        return value.ToDateTime("yyyy-MM-dd") != null;
    }
}
