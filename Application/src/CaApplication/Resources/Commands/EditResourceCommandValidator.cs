/*
 * Validates an edit-resource command: Details must hold 3 to 512 characters once trimmed, and a
 * non-blank GroupName must trim to 1 to 128 characters.
 */
using Domain.ToRemove.ResourceCommands;
using FluentValidation;

namespace Application.CaApplication.Resources.Commands;

public sealed class EditResourceCommandValidator : AbstractValidator<EditResourceCommand>
{
    public EditResourceCommandValidator()
    {
        RuleFor(x => x.Details).NotEmpty()
            .Must(d => d != null && d.Trim().Length is >= 3 and <= 512)
            .WithMessage("'Details' must be between 3 and 512 characters after trimming.");

        // A null or blank GroupName skips these rules, so the Trim call in ValidateGroupName never
        // runs on null.
        When(x => !string.IsNullOrWhiteSpace(x.GroupName), () => { this.ValidateGroupName(); });
    }

    private void ValidateGroupName()
    {
        RuleFor(x => x.GroupName.Trim()).Length(1, 128).NotEmpty();
    }
}
