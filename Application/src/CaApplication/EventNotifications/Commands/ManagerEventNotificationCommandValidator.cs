/*
 * Validates the create-or-update notification command: a defined type, a non-null title, subject
 * and content, and an optional comma-separated recipient list where each entry must be a plain
 * address.
 */
using FluentValidation;

namespace Application.CaApplication.EventNotifications.Commands;

public class ManagerEventNotificationCommandValidator : AbstractValidator<ManageEventNotificationCommand>
{
    public ManagerEventNotificationCommandValidator()
    {
        RuleFor(x => x.Type)
            .IsInEnum()
            .WithMessage("Type must be a valid EventNotificationType");

        RuleFor(x => x.Title)
            .NotNull()
            .WithMessage("Title must not be null");

        RuleFor(x => x.Subject)
            .NotNull()
            .WithMessage("Subject must not be null");

        RuleFor(x => x.Content)
            .NotNull()
            .WithMessage("Content must not be null");

        // This rule is skipped for null or empty Emails. Whitespace-only strings still reach
        // BeValidEmailList and pass there.
        RuleFor(x => x.Emails)
            .Must(BeValidEmailList)
            .WithMessage("Emails must be a valid comma-separated list of email addresses")
            .When(x => !string.IsNullOrEmpty(x.Emails));
    }

    private static bool BeValidEmailList(string emails)
    {
        if (string.IsNullOrWhiteSpace(emails))
            return true;

        var emailList = emails.Split(',', StringSplitOptions.RemoveEmptyEntries);

        foreach (var email in emailList)
        {
            if (!IsValidEmail(email.Trim()))
                return false;
        }

        return true;
    }

    private static bool IsValidEmail(string email)
    {
        if (string.IsNullOrWhiteSpace(email))
            return false;

        try
        {
            var addr = new System.Net.Mail.MailAddress(email);
            return addr.Address.Equals(email, StringComparison.OrdinalIgnoreCase);
        }
        catch (ArgumentException)
        {
            return false;
        }
        catch (FormatException)
        {
            return false;
        }
    }
}
