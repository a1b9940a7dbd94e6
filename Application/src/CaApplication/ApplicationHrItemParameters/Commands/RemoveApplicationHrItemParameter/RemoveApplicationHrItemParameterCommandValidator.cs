/*
 * Accepts only remove requests with a positive Id; zero or negative ids fail with a validation
 * error.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationHrItemParameters.Commands.RemoveApplicationHrItemParameter;

public class RemoveApplicationHrItemParameterCommandValidator : AbstractValidator<RemoveApplicationHrItemParameterCommand>
{
    public RemoveApplicationHrItemParameterCommandValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid id");
    }
}
