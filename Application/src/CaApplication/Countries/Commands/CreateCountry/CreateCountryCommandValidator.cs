/*
 * Checks only the country name and main currency code; the amounts and additional codes are not
 * validated here.
 */
using FluentValidation;

namespace Application.CaApplication.Countries.Commands.CreateCountry;

public class CreateCountryCommandValidator : AbstractValidator<CreateCountryCommand>
{
    public CreateCountryCommandValidator()
    {
        // WithMessage attaches only to the MaximumLength rule before it, so NotEmpty failures use
        // FluentValidation's default message.
        RuleFor(x => x.Name).NotEmpty().MaximumLength(250).WithMessage("Invalid name.");

        RuleFor(x => x.CurrencyCode).NotEmpty().MaximumLength(3)
            .WithMessage("Invalid currency code.");
    }
}
