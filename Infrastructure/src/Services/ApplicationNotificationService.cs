/*
 * Turns an event on a user's application into stored notification records, one per rule and
 * recipient. It loads the notification rules set for that application, action and source. It then
 * resolves each recipient within the current user's company: the applicant, the applicant's
 * manager, or the next acceptance person or role holders. It adds one Notification per resolved
 * recipient. Contact data comes from ApplicationUserCompany through GetUserData, and role holders
 * come from the cached short-user list. Entities are only added to context.Notifications here, so
 * the caller must save changes for them to persist.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Interfaces;
using Application.Core.Container;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Services;

internal sealed class ApplicationNotificationService(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    ILogger<ApplicationNotificationService> logger,
    ICache userCache) : IApplicationNotificationService
{
    /// <summary>
    /// Adds nothing and returns quietly when no rule matches or the owner has no usable membership
    /// in the company. A provider value outside the handled cases throws and abandons the whole
    /// batch, because nothing is added until the end.
    /// </summary>
    public async Task CreateNotification(
        UserApplication userApplication,
        ApplicationNotificationAction action,
        ApplicationNotificationSource source,
        NotificationModule module,
        CancellationToken cancellationToken,
        string? note = null,
        string? nextAcceptancePersonId = null,
        int? nextAcceptanceRoleId = null)
    {
        // Content is included because every rule's title and subtitle come from it. The rules are
        // only read, so they are not tracked.
        var applicationNotifications = await context.ApplicationNotifications
            .Include(x => x.Content)
            .Where(x => x.ApplicationId == userApplication.ApplicationId && x.Action == action && x.Source == source)
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        // Returning here skips the user, company and application queries when no rule is
        // configured.
        if (applicationNotifications.Count == 0)
            return;

        // The caller must have a company in context, because .Value on a null nullable throws
        // InvalidOperationException.
        var companyId = currentUserService.CompanyId!.Value;

        // The manager id read here is reused later by every Manager-target rule.
        var (applicantEmail, applicantPhone, applicantManagerId, applicantFullName) = await GetUserData(
            userApplication.OwnerId,
            companyId,
            cancellationToken);

        // A blank display name is treated as "user not found". GetUserData returns all nulls for a
        // blank id or a missing membership row.
        if (string.IsNullOrWhiteSpace(applicantFullName))
        {
            logger.LogWarning("ApplicationUser not found:" + userApplication.OwnerId);
            return;
        }

        // FirstAsync throws if the company or application row does not exist, unlike the user
        // lookup, which degrades to nulls.
        var company = await context.Companies
            .Select(x => new { x.Id, x.LogoLink })
            .FirstAsync(x => x.Id == companyId, cancellationToken);

        var application = await context.Applications
            .Select(x => new { x.Id, x.Name })
            .FirstAsync(x => x.Id == userApplication.ApplicationId, cancellationToken);

        // Notifications are collected and staged together with a single AddRange after the loop.
        var notificationsToSave = new List<Notification>();

        foreach (var applicationNotification in applicationNotifications)
        {
            var content = applicationNotification.Content;

            // A rule without content is skipped with a warning instead of failing the remaining
            // rules.
            if (content is null)
            {
                logger.LogWarning($"ApplicationNotification ({applicationNotification.Id}): content is null;");
                continue;
            }

            // The body is rendered once per rule and shared by all of that rule's recipients.
            var notificationContent = applicationNotification.GetContent(
                company.LogoLink,
                application.Name,
                applicantFullName,
                userApplication);

            if (applicationNotification.Target == ApplicationNotificationTarget.User)
            {
                string? providerValue = null;

                // Email maps to the email address and Sms to the phone number. Dlg and All carry
                // no address, so providerValue stays null. Any other enum value throws.
                switch (applicationNotification.Provider)
                {
                    case NotificationProvider.Email:
                        providerValue = applicantEmail;
                        break;
                    case NotificationProvider.Sms:
                        providerValue = applicantPhone;
                        break;
                    case NotificationProvider.Dlg:
                    case NotificationProvider.All:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                var notification = new Notification(
                    userApplication.OwnerId,
                    companyId,
                    content.Title,
                    content.SubTitle,
                    notificationContent,
                    module,
                    applicationNotification.Provider,
                    providerValue);

                notificationsToSave.Add(notification);
            }

            // Each Manager rule runs its own query, so two Manager rules (for example Email and
            // Sms) look up the same manager twice.
            if (applicationNotification.Target == ApplicationNotificationTarget.Manager)
            {
                var (managerEmail, managerPhone, _, managerFullName) = await GetUserData(applicantManagerId, companyId, cancellationToken);

                // A non-blank name also proves applicantManagerId was non-blank, so the recipient
                // id below is set.
                if (!string.IsNullOrWhiteSpace(managerFullName))
                {
                    string? providerValue = null;

                    switch (applicationNotification.Provider)
                    {
                        case NotificationProvider.Email:
                            providerValue = managerEmail;
                            break;
                        case NotificationProvider.Sms:
                            providerValue = managerPhone;
                            break;
                        case NotificationProvider.Dlg:
                        case NotificationProvider.All:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    var notification = new Notification(
                        applicantManagerId,
                        companyId,
                        content.Title,
                        content.SubTitle,
                        notificationContent,
                        module,
                        applicationNotification.Provider,
                        providerValue);

                    notificationsToSave.Add(notification);
                }
            }

            // The role id takes precedence. When both a role id and a person id are passed, the
            // person id is ignored.
            if (applicationNotification.Target == ApplicationNotificationTarget.NextAcceptancePerson)
            {
                // Gdy rola jest podana – szukamy osoby z tą rolą w danej firmie.
                if (nextAcceptanceRoleId.HasValue)
                {
                    // At most 20 role holders are notified, taken in cache order. For example, 25
                    // matching users yield 20 notifications for this rule. Unlike other
                    // recipients, cached users are not checked for a display name.
                    var usersWithRole = userCache.GetShortUsers(companyId)
                        .Where(x => x.Roles.Any(r => r.RoleId == nextAcceptanceRoleId.Value))
                        .Take(20)
                        .ToList();

                    foreach (var user in usersWithRole)
                    {
                        string? providerValue = null;

                        switch (applicationNotification.Provider)
                        {
                            case NotificationProvider.Email:
                                providerValue = user.Email;
                                break;
                            case NotificationProvider.Sms:
                                providerValue = user.PhoneNumber;
                                break;
                            case NotificationProvider.Dlg:
                            case NotificationProvider.All:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        // providerValue can be null here when the cached user has no email or
                        // phone.
                        notificationsToSave.Add(new Notification(
                            user.Id,
                            companyId,
                            content.Title,
                            content.SubTitle,
                            notificationContent,
                            module,
                            applicationNotification.Provider,
                            providerValue));
                    }
                }
                // W przeciwnym wypadku używamy konkretnej osoby
                else if (!string.IsNullOrWhiteSpace(nextAcceptancePersonId))
                {
                    // The person must have a membership row in the same company with a non-blank
                    // display name, or no notification is created.
                    var (personEmail, personPhone, _, personFullName) = await GetUserData(
                        nextAcceptancePersonId,
                        companyId,
                        cancellationToken);

                    if (!string.IsNullOrWhiteSpace(personFullName))
                    {
                        string? providerValue = null;

                        switch (applicationNotification.Provider)
                        {
                            case NotificationProvider.Email:
                                providerValue = personEmail;
                                break;
                            case NotificationProvider.Sms:
                                providerValue = personPhone;
                                break;
                            case NotificationProvider.Dlg:
                            case NotificationProvider.All:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        notificationsToSave.Add(new Notification(
                            nextAcceptancePersonId,
                            companyId,
                            content.Title,
                            content.SubTitle,
                            notificationContent,
                            module,
                            applicationNotification.Provider,
                            providerValue));
                    }
                }
            }
        }

        // This only stages the entities. Persisting them is left to whoever saves the context.
        if (notificationsToSave.Count > 0)
            context.Notifications.AddRange(notificationsToSave);
    }

    /// <summary>
    /// Looks up a user's company membership and returns its email, phone and manager id together
    /// with the user's display name. It returns four nulls when the id is blank, without querying,
    /// or when no row matches the company and user pair.
    /// </summary>
    private async Task<(string? Email, string? PhoneNumber, string? ManagerId, string? FullName)> GetUserData(
        string? userId,
        Guid companyId,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(userId))
            return (null, null, null, null);

        // Only the needed columns are projected. FirstOrDefaultAsync yields null instead of
        // throwing when no membership exists, which callers treat as "not found".
        var userData = await context.ApplicationUserCompany
            .Select(c => new
            {
                c.CompanyId,
                c.ApplicationUserId,
                c.ManagerId,
                c.Email,
                c.PhoneNumber,
                DisplayName = c.ApplicationUser.DisplayName
            })
            .FirstOrDefaultAsync(c => c.CompanyId == companyId && c.ApplicationUserId == userId, cancellationToken);

        if (userData is null)
            return (null, null, null, null);

        // Email and phone come from the company membership row, not the user account, so the same
        // user may have different contacts per company.
        return (userData.Email, userData.PhoneNumber, userData.ManagerId, userData.DisplayName);
    }
}
