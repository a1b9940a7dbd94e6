/*
 * Rejects a query whose Domain or Username is null, empty or whitespace-only, with a separate
 * message for each field.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationUsers.Queries.GetDomainUserId;

public class GetDomainUserIdQueryValidator : AbstractValidator<GetDomainUserIdQuery>
{
    public GetDomainUserIdQueryValidator()
    {
        RuleFor(x => x.Domain)
            .NotEmpty()
            .WithMessage("Domain cannot be empty");
        RuleFor(x => x.Username)
            .NotEmpty()
            .WithMessage("Username cannot be empty");
    }
}
