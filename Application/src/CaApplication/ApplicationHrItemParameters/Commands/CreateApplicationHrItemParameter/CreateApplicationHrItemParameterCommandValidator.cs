/*
 * Accepts only create requests whose ApplicationId and ElementId are both positive;
 * ElementParentId has no rule, so null or any value passes.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationHrItemParameters.Commands.CreateApplicationHrItemParameter;

public class CreateApplicationHrItemParameterCommandValidator : AbstractValidator<CreateApplicationHrItemParameterCommand>
{
    public CreateApplicationHrItemParameterCommandValidator()
    {
        RuleFor(x => x.ApplicationId).GreaterThan(0).WithMessage("Invalid ApplicationId");
        RuleFor(x => x.ElementId).GreaterThan(0).WithMessage("Invalid ElementId");
    }
}
