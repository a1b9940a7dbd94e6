using FluentValidation;
using Application.CaDomain.Common.Validators;

namespace Application.CaApplication.News.Commands;

/// <summary>
/// Validator for CreateNewsCommand using common validation rules.
/// </summary>
public sealed class CreateNewsCommandValidator
    : AbstractValidator<CreateNewsCommand>
{
    public CreateNewsCommandValidator()
    {
        // Only the Model property is validated, so rule changes belong in the shared common rules,
        // which also affect every other command using them.
        CommonValidators.ApplyCommonRules(RuleFor(resource => resource.Model));
    }
}
