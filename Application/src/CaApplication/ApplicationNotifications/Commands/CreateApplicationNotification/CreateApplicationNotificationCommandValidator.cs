/*
 * Rejects a create request whose Content is null or empty, or whose ApplicationId is zero or
 * negative, each with its own message.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationNotifications.Commands.CreateApplicationNotification;

public class
    CreateApplicationNotificationCommandValidator : AbstractValidator<CreateApplicationNotificationCommand>
{
    #region Constructors

    public CreateApplicationNotificationCommandValidator()
    {
        RuleFor(x => x.Content).NotEmpty().WithMessage("Content cannot be an empty.");

        RuleFor(x => x.ApplicationId).GreaterThan(0).WithMessage("Invalid Application Id.");
    }

    #endregion
}
