/*
 * Rejects a create-value command with an empty UserId, a component id of zero or less, or no
 * values; FluentValidation's NotEmpty also rejects null and default values.
 */
using FluentValidation;

namespace Application.CaApplication.HrComponentValues.Commands.CreateHrComponentValue;

public class CreateHrComponentValueCommandValidator : AbstractValidator<CreateHrComponentValueCommand>
{
    public CreateHrComponentValueCommandValidator()
    {
        RuleFor(x => x.UserId).NotEmpty().WithMessage("UserId cannot be an empty.");
        RuleFor(x => x.HrComponentId).GreaterThan(0).WithMessage("HrComponentModelId must be greater than zero.");
        RuleFor(x => x.Values).NotEmpty().WithMessage("Values cannot be an empty.");
    }
}
