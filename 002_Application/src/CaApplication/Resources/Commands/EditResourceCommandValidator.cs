using Domain.ToRemove.ResourceCommands;
using FluentValidation;

namespace Application.CaApplication.Resources.Commands;

/// <summary>
/// Details must be 3 to 512 characters after trimming, so padding with spaces cannot satisfy the
/// minimum.
/// </summary>
public sealed class EditResourceCommandValidator : AbstractValidator<EditResourceCommand>
{
    public EditResourceCommandValidator()
    {
        RuleFor(x => x.Details.Trim()).Length(3, 512).NotEmpty();

        // Group name is optional: rules run only when it has non-whitespace content.
        When(x => !string.IsNullOrWhiteSpace(x.GroupName), () => { this.ValidateGroupName(); });
    }

    private void ValidateGroupName()
    {
        RuleFor(x => x.GroupName.Trim()).Length(1, 128).NotEmpty();
    }
}
