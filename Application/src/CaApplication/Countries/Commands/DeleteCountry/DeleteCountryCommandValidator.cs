/*
 * Rejects delete commands whose Id is zero or negative, with the message "Invalid id".
 */
using FluentValidation;

namespace Application.CaApplication.Countries.Commands.DeleteCountry;

public class DeleteCountryCommandValidator : AbstractValidator<DeleteCountryCommand>
{
    public DeleteCountryCommandValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid id");
    }
}
