/*
 * Rejects a delete command for a country currency option unless its Id is greater than zero,
 * reporting "Invalid id".
 */
using FluentValidation;

namespace Application.CaApplication.CountryCurrencyOptions.Commands.DeleteCountryCurrencyOption;

public class DeleteCountryCurrencyOptionCommandValidator : AbstractValidator<DeleteCountryCurrencyOptionCommand>
{
    public DeleteCountryCurrencyOptionCommandValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0)
            .WithMessage("Invalid id");
    }
}
