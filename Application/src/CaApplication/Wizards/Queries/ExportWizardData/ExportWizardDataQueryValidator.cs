/*
 * Validates the export query, requiring a company id that is not the default all-zero Guid.
 */
using FluentValidation;

namespace Application.CaApplication.Wizards.Queries.ExportWizardData;

public class ExportWizardDataQueryValidator : AbstractValidator<ExportWizardDataQuery>
{
    public ExportWizardDataQueryValidator()
    {
        RuleFor(x => x.CompanyId)
            .NotEqual(new Guid());
    }
}
