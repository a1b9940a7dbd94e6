/*
 * Rejects company commands whose name or shortcut is null, empty, whitespace-only, or longer than
 * 255 characters.
 */
using FluentValidation;

namespace Application.CaApplication.Companies.Commands.CreateCompanyCommand;

public class CreateCompanyCommandValidator : AbstractValidator<CreateCompanyCommand>
{
    public CreateCompanyCommandValidator()
    {
        RuleFor(x => x.Name).NotEmpty().MaximumLength(255);
        RuleFor(x => x.Shortcut).NotEmpty().MaximumLength(255);
    }
}
