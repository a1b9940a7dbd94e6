/*
 * Rejects a missing or empty file and a non-positive HrComponentModelId before the upload handler
 * runs.
 */
using FluentValidation;

namespace Application.CaApplication.UserApplicationHrValueAttachments.Commands.UploadUserApplicationHrValueAttachment;
public class UploadUserApplicationHrValueAttachmentCommandValidator : AbstractValidator<UploadUserApplicationHrValueAttachmentCommand>
{
    public UploadUserApplicationHrValueAttachmentCommandValidator()
    {
        RuleFor(x => x.File)
            .NotNull()
            .WithMessage("File cannot be null.");

        // The When guard skips this rule when File is null, since the NotNull rule above already
        // reports that case.
        RuleFor(x => x.File.Length)
            .GreaterThan(0)
            .WithMessage("File cannot be an empty.")
            .When(x => x.File != null);

        // Order, UserApplicationId and AttachmentDefinitionId get no rule here; the handler throws
        // NotFoundException for unknown application or definition ids.
        RuleFor(x => x.HrComponentModelId)
            .GreaterThan(0)
            .WithMessage("HrComponentModelId must be greater then 0.");

        RuleFor(x => x.File.Name)
            .MaximumLength(255)
            .WithMessage("File name is too long.")
            .When(x => x.File != null);
    }
}
