/*
 * Validates the notification-existence query, rejecting requests whose UserId is empty; no other
 * field is checked here.
 */
using FluentValidation;

namespace Application.CaApplication.Notifications.Queries.IsNotificationExists;

public class IsNotificationExistsQueryValidator : AbstractValidator<IsNotificationExistsQuery>
{
    public IsNotificationExistsQueryValidator()
    {
        RuleFor(x => x.UserId).NotEmpty().WithMessage("UserId cannot be empty");
    }
}
