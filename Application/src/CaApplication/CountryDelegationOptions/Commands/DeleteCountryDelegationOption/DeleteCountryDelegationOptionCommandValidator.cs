/*
 * Rejects a delete command for a country delegation option unless its Id is positive; for example,
 * 0 or -3 fails.
 */
using FluentValidation;

namespace Application.CaApplication.CountryDelegationOptions.Commands.DeleteCountryDelegationOption;

public class DeleteCountryDelegationOptionCommandValidator : AbstractValidator<DeleteCountryDelegationOptionCommand>
{
    public DeleteCountryDelegationOptionCommandValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0)
            .WithMessage("Invalid id.");
    }
}
