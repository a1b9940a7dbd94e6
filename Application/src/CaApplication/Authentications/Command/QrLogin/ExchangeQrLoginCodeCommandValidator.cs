using FluentValidation;

namespace Application.CaApplication.Authentications.Command.QrLogin;

public sealed class ExchangeQrLoginCodeCommandValidator : AbstractValidator<ExchangeQrLoginCodeCommand>
{
    public ExchangeQrLoginCodeCommandValidator()
    {
        // 32 random bytes Base64Url-encoded always produces 43 chars
        // without padding. Lower bound is generous in case the
        // generator changes shape later — the store treats anything
        // unknown as Invalid anyway, so this is purely defensive.
        RuleFor(x => x.Code)
            .NotEmpty().WithMessage("Code must not be empty")
            .Length(20, 100).WithMessage("Code has invalid length");
    }
}
