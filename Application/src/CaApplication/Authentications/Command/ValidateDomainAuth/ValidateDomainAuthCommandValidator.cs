using FluentValidation;

namespace Application.CaApplication.Authentications.Command.ValidateDomainAuth;

public class ValidateDomainAuthCommandValidator : AbstractValidator<ValidateDomainAuthCommand>
{
    public ValidateDomainAuthCommandValidator()
    {
        // Domain may be empty only when the username holds exactly one '@', which is the e-mail
        // form the handler resolves.
        RuleFor(x => x.Domain).NotEmpty().When(x => x.Username.Count(c => c == '@') != 1).WithMessage("Domain is required");
        RuleFor(x => x.Username).NotEmpty().WithMessage("Username is required");
    }
}
