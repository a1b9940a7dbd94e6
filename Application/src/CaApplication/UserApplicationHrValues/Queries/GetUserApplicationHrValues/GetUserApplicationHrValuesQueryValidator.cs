/*
 * Rejects a query whose user application ID is zero or negative, with the message given.
 */
using FluentValidation;

namespace Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;

public class GetUserApplicationHrValuesQueryValidator : AbstractValidator<GetUserApplicationHrValuesQuery>
{
    public GetUserApplicationHrValuesQueryValidator()
    {
        RuleFor(x => x.UserApplicationId).GreaterThan(0).WithMessage("Invalid user application ID");
    }
}
