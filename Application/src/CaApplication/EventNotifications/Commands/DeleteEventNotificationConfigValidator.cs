/*
 * Rejects delete requests whose Type is not a defined EventNotificationType member, such as an
 * out-of-range integer cast to the enum.
 */
using FluentValidation;

namespace Application.CaApplication.EventNotifications.Commands;

public sealed class DeleteEventNotificationConfigValidator : AbstractValidator<DeleteEventNotificationConfig>
{
    public DeleteEventNotificationConfigValidator()
    {
        RuleFor(x => x.Type)

            .IsInEnum();
    }
}
