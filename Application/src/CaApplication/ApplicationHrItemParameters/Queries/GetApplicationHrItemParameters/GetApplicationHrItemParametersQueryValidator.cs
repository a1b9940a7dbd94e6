/*
 * Accepts only list queries with a positive ApplicationId; zero or negative values produce a
 * validation error.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationHrItemParameters.Queries.GetApplicationHrItemParameters;

public class GetApplicationHrItemParametersQueryValidator : AbstractValidator<GetApplicationHrItemParametersQuery>
{
    public GetApplicationHrItemParametersQueryValidator()
    {
        RuleFor(x => x.ApplicationId).GreaterThan(0).WithMessage("Invalid applicationId");
    }
}
