/*
 * FluentValidation rules that reject a copy-wizard command when its settings or company ids are
 * null or empty, or when it has no source.
 */
using FluentValidation;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardCommandValidator : AbstractValidator<CopyDataWizardCommand>
{
    public CopyDataWizardCommandValidator()
    {
        RuleFor(x => x.Settings).NotEmpty();
        RuleFor(x => x.CompanyIds).NotEmpty();
        // An empty Guid counts as no source.
        RuleFor(x => x.Source).NotEqual(default(Guid));
    }
}
