/*
 * Accepts an update only when Id is greater than zero. No other field has a rule, so empty text
 * passes.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationNotifications.Commands.UpdateApplicationNotification;

public class
    UpdateApplicationNotificationCommandValidator : AbstractValidator<UpdateApplicationNotificationCommand>
{
    #region Constructors

    public UpdateApplicationNotificationCommandValidator() =>
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid notification Id.");

    #endregion
}
