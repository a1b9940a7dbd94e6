/*
 * A country lookup is invalid when its Id is zero or negative.
 */
using FluentValidation;

namespace Application.CaApplication.Countries.Queries.GetCountryById;

public class GetCountryByIdQueryValidator : AbstractValidator<GetCountryByIdQuery>
{
    public GetCountryByIdQueryValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid id");
    }
}
