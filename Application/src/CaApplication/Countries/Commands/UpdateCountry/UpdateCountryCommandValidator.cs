/*
 * An update is invalid when Name is empty or longer than 250 characters, or when Id is not
 * positive.
 */
using FluentValidation;

namespace Application.CaApplication.Countries.Commands.UpdateCountry;

public class UpdateCountryCommandValidator : AbstractValidator<UpdateCountryCommand>
{
    public UpdateCountryCommandValidator()
    {
        RuleFor(x => x.Name).NotEmpty().MaximumLength(250).WithMessage("Invalid name.");

        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid id.");
    }
}
