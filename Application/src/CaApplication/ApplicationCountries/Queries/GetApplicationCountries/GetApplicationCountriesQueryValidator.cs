/*
 * Rejects a countries query whose application id is zero or negative, with a fixed message.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;

public class GetApplicationCountriesQueryValidator : AbstractValidator<GetApplicationCountriesQuery>
{
  public GetApplicationCountriesQueryValidator()
  {
    RuleFor(x => x.ApplicationId).GreaterThan(0).WithMessage("Invalid application id");
  }
}
