/*
 * Rejects queries whose Type is not a defined EventNotificationType member; CompanyId is not
 * checked.
 */
using FluentValidation;

namespace Application.CaApplication.EventNotifications.Queries;

public sealed class EventNotificationConfigQueryValidator : AbstractValidator<EventNotificationConfigQuery>
{
    public EventNotificationConfigQueryValidator()
    {
        RuleFor(x => x.Type)
            .IsInEnum();
    }
}
