/*
 * Checks a company's stored ERP import status after a synchronization run and emails the
 * configured recipients when a failure is seen, or when a success follows a recent failure.
 * Process loads the company and branches on ImportStatus. It then queries the Notifications table
 * to decide whether an email is due. SendSynchronizationNotification loads the company's template,
 * fills its placeholders and sends it to each address. Each send attempt is written back as a
 * Notification row with the event type name in Comment, and every throttle and recovery query
 * reads those rows, so the insert and the queries must keep matching Module, Provider and Comment
 * values.
 */
using Application.Abstractions;
using Application.Core.Service.Interceptors;
using Application.Core.Service.Interceptors.Interfaces;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Synchronization = Domain.Common.ImportStatus;
using Application.Core.Email;
using Microsoft.AspNetCore.Identity;

namespace Infrastructure.ErpSynchronization.Post;

/// <summary>
/// Returns Failure only when the company is missing or an exception escapes Process; a failed email
/// send never changes the result.
/// </summary>
internal sealed class SynchronizationNotificationHandler : IPostSyncHandler
{
    /// <summary>
    /// This one context serves every query and the insert in LogSentNotification. A row saved for
    /// one recipient is therefore visible to the check for the next recipient in the same run.
    /// </summary>
    private readonly IAppDbContext _context;
    private readonly ILogger<SynchronizationNotificationHandler> _logger;
    private readonly IEmailService _emailService;

    public SynchronizationNotificationHandler(
        IAppDbContext context,
        ILogger<SynchronizationNotificationHandler> logger,
        IEmailService emailService)
    {
        this._context = context;
        this._logger = logger;
        _emailService = emailService;
    }

    public string HandlerName => "Synchronization Notification Handler";

    public async Task<SyncHandlerResult> Process(Guid companyId)
    {
        try
        {
            _logger.LogInformation("Processing synchronization notification for company {CompanyId}", companyId);

            // Check current synchronization status
            var company = await GetCompanyWithStatus(companyId);
            if (company == null)
            {
                _logger.LogWarning("Company {CompanyId} not found", companyId);
                return SyncHandlerResult.Failure($"Company {companyId} not found");
            }

            var currentSyncStatus = company.ImportStatus;
            var lastSyncDate = company.LastSynchronizationDate;

            _logger.LogInformation("Company {CompanyId} current sync status: {Status}, last sync: {LastSync}",
                companyId, currentSyncStatus, lastSyncDate);

            // Determine action based on current status
            switch (currentSyncStatus)
            {
                // Success and Warning share one path. A recovery email goes out only if a
                // SyncError email was sent successfully in the past 7 days and no recovery email
                // was sent successfully in the past 24 hours. The result is Success either way.
                case Synchronization.Success:
                case Synchronization.Warning:
                    _logger.LogInformation("Current synchronization status is successful/warning for company {CompanyId}", companyId);

                    // Check if this is recovery after failure
                    var isRecovery = await IsRecoveryFromFailure(companyId);
                    // IsRecoveryFromFailure stays true while that SyncError row is inside its
                    // 7-day window. The 24-hour recovery check is therefore what limits repeats,
                    // and a new round of recovery emails can go out on each day of that week.
                    if (isRecovery)
                    {
                        var shouldSendRecovery = await CanSendRecoveryNotification(companyId);
                        if (shouldSendRecovery)
                        {
                            await SendSynchronizationRecoveryNotification(companyId, lastSyncDate);
                        }
                    }

                    var statusText = currentSyncStatus == Synchronization.Success ? "successful" : "has warnings";
                    // lastSyncDate is nullable, and a null value interpolates as an empty date
                    // here.
                    return SyncHandlerResult.Success($"Current synchronization status is {statusText}. Last sync: {lastSyncDate:yyyy-MM-dd HH:mm:ss}");

                // An InProgress status takes the failure path: an error-level log and a SyncError
                // email, limited company-wide to one successful round per 8 hours.
                case Synchronization.InProgress:
                    _logger.LogError("Current synchronization status shows failure for company {CompanyId}", companyId);

                    // Example: if the last successful SyncError email was logged at 10:00 UTC, a
                    // run at 15:00 finds it inside the 8-hour window and sends nothing. A run at
                    // 18:30 finds no such row and sends again.
                    var shouldSendFailure = await CanSendFailureNotification(companyId);
                    if (shouldSendFailure)
                    {
                        await SendSynchronizationFailureNotification(companyId, lastSyncDate);
                    }
                    return SyncHandlerResult.Success($"Current synchronization status shows failure. Last sync: {lastSyncDate:yyyy-MM-dd HH:mm:ss}");

                // Any other status only logs a warning. No email is considered, and the result is
                // still Success.
                default:
                    _logger.LogWarning("Unknown synchronization status for company {CompanyId}: {Status}", companyId, currentSyncStatus);
                    return SyncHandlerResult.Success($"Unknown synchronization status: {currentSyncStatus}");
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the company lookup or the history queries end here as Failure.
            // Errors during sending are caught inside SendSynchronizationNotification and never
            // reach this point.
            _logger.LogError(ex, "Error processing synchronization notification for company {CompanyId}", companyId);
            return SyncHandlerResult.Failure($"Error checking synchronization status: {ex.Message}");
        }
    }

    /// <summary>
    /// Read-only lookup without change tracking; a null result is reported by Process as Failure.
    /// </summary>
    private async Task<Company?> GetCompanyWithStatus(Guid companyId)
    {
        return await _context.Companies
            .AsNoTracking()
            .FirstOrDefaultAsync(c => c.Id == companyId);
    }

    /// <summary>
    /// Counts as a recovery when any SyncError email for this company was sent successfully within
    /// the last 7 days. Failed attempts and other event types are ignored. The cutoff is computed
    /// in UTC, so it lines up with Created only if Created is stored in UTC.
    /// </summary>
    private async Task<bool> IsRecoveryFromFailure(Guid companyId)
    {
        // Check if there was a recent failure notification
        var cutoffDate = DateTime.UtcNow.AddDays(-7);
        
        return await _context.Notifications
            .AsNoTracking()
            .Where(n => n.CompanyId == companyId)
            .Where(n => n.Module == NotificationModule.Synchronization)
            .Where(n => n.Provider == NotificationProvider.Email)
            .Where(n => n.Comment == EventNotificationType.SyncError.ToString())
            .Where(n => n.Created >= cutoffDate)
            .Where(n => n.Status == NotificationStatus.Successful)
            .AnyAsync();
    }

    /// <summary>
    /// {ERROR_TIME} becomes the last sync date, or Unknown when it is null. {ERROR_MESSAGE} becomes
    /// a fixed text and {COMPANY_ID} becomes the company Guid. Replace is exact and case-sensitive,
    /// so placeholders spelled differently in the stored template stay as written.
    /// </summary>
    private async Task SendSynchronizationFailureNotification(Guid companyId, DateTime? lastSyncDate)
    {
        await SendSynchronizationNotification(companyId, EventNotificationType.SyncError, 
            (content) => content
                .Replace("{ERROR_TIME}", lastSyncDate?.ToString("yyyy-MM-dd HH:mm:ss") ?? "Unknown")
                .Replace("{ERROR_MESSAGE}", "Błąd synchronizacji")
                .Replace("{COMPANY_ID}", companyId.ToString()));
    }

    /// <summary>
    /// Only {SUCCESS_TIME} and {COMPANY_ID} are filled, so any other placeholder in a recovery
    /// template is sent unchanged.
    /// </summary>
    private async Task SendSynchronizationRecoveryNotification(Guid companyId, DateTime? lastSyncDate)
    {
        await SendSynchronizationNotification(companyId, EventNotificationType.SyncSuccess, 
            (content) => content
                .Replace("{SUCCESS_TIME}", lastSyncDate?.ToString("yyyy-MM-dd HH:mm:ss") ?? "Unknown")
                .Replace("{COMPANY_ID}", companyId.ToString()));
    }

    /// <summary>
    /// Each missing or disabled piece of configuration logs and returns without sending or
    /// recording anything. contentProcessor is applied to the body only, and the subject is sent
    /// exactly as stored.
    /// </summary>
    private async Task SendSynchronizationNotification(Guid companyId, EventNotificationType notificationType, Func<string, string> contentProcessor)
    {
        try
        {
            var notificationTypeName = notificationType.ToString();
            
            // Get notification configuration from database
            var notificationContent = await _context.EventNotificationContents
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.Type == notificationType && x.CompanyId == companyId);

            // FirstOrDefaultAsync takes one row if several match the type and company; with none,
            // nothing is sent.
            if (notificationContent == null)
            {
                _logger.LogWarning("No {NotificationType} notification configuration found for company {CompanyId}", 
                    notificationTypeName, companyId);
                return;
            }

            // Check if notifications are enabled
            if (notificationContent.IsEnabled == false)
            {
                _logger.LogInformation("{NotificationType} notifications are disabled for company {CompanyId}", 
                    notificationTypeName, companyId);
                return;
            }

            // Check for email configuration
            if (string.IsNullOrWhiteSpace(notificationContent.Emails))
            {
                _logger.LogWarning("No email addresses configured for {NotificationType} notifications for company {CompanyId}", 
                    notificationTypeName, companyId);
                return;
            }

            // Check for subject configuration
            if (string.IsNullOrWhiteSpace(notificationContent.Subject))
            {
                _logger.LogWarning("No subject configured for {NotificationType} notifications for company {CompanyId}", 
                    notificationTypeName, companyId);
                return;
            }

            // Check for content configuration
            if (string.IsNullOrWhiteSpace(notificationContent.Content))
            {
                _logger.LogWarning("No content configured for {NotificationType} notifications for company {CompanyId}", 
                    notificationTypeName, companyId);
                return;
            }

            // Parse email addresses (comma-separated)
            var emailAddresses = notificationContent.Emails
                .Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(email => email.Trim())
                .Where(email => !string.IsNullOrWhiteSpace(email))
                .ToList();

            // Example: an Emails value of three comma-separated entries whose middle entry is only
            // spaces yields two trimmed addresses. A value made only of commas and spaces yields
            // none and ends here.
            if (!emailAddresses.Any())
            {
                _logger.LogWarning("No valid email addresses found for {NotificationType} notifications for company {CompanyId}", 
                    notificationTypeName, companyId);
                return;
            }

            // Process content with dynamic placeholders
            var subject = notificationContent.Subject;
            // Placeholders are filled once, so every recipient gets the same subject and body.
            var content = contentProcessor(notificationContent.Content);

            // Create email arguments
            var emailArgs = await _emailService.CreateArgs(companyId, _context);
            // emailArgs is built once and reused. Only To changes per recipient, so Subject and
            // Body are set before the loop.
            emailArgs.Subject = subject;
            emailArgs.Body = content;

            // Send email to each configured address
            foreach (var emailAddress in emailAddresses)
            {
                // Check if this notification was recently sent to avoid spam
                var wasRecentlySent = await WasNotificationRecentlySent(companyId, notificationType, emailAddress);

                // The company-wide windows checked in Process are longer than this one hour. This
                // check therefore mostly matters when an address is listed twice: the first
                // successful send is saved before the duplicate is checked.
                if (wasRecentlySent)
                {
                    _logger.LogInformation("{NotificationType} notification already sent recently to {Email} for company {CompanyId}, skipping", 
                        notificationTypeName, emailAddress, companyId);
                    continue;
                }

                // Send email
                emailArgs.To = emailAddress;
                // Post returns a success flag and a message. A false flag is logged and recorded
                // as Failed rather than thrown.
                var result = await _emailService.Post(emailArgs);

                var (success, message) = result;

                // Log notification attempt
                await LogSentNotification(companyId, notificationType, emailAddress, subject, content, success);

                // Every attempt is recorded, but only Successful rows satisfy the history queries.
                // A failed send is therefore retried on a later run.
                if (success)
                {
                    _logger.LogInformation("{NotificationType} notification sent to {Email} for company {CompanyId}", 
                        notificationTypeName, emailAddress, companyId);
                }
                else
                {
                    _logger.LogError("Failed to send {NotificationType} notification to {Email} for company {CompanyId}: {Error}", 
                        notificationTypeName, emailAddress, companyId, message);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception here, including one from Post, is logged and swallowed. Recipients
            // after the failing one are not attempted in this call, and Process still returns
            // Success.
            _logger.LogError(ex, "Error sending {NotificationType} notification for company {CompanyId}", 
                notificationType.ToString(), companyId);
        }
    }

    /// <summary>
    /// Unlike the other history queries, this one also matches a single destination, within a
    /// one-hour window.
    /// </summary>
    private async Task<bool> WasNotificationRecentlySent(Guid companyId, EventNotificationType notificationType, string destination)
    {
        var cutoffTime = DateTime.UtcNow.AddHours(-1); // Prevent duplicate notifications within 1 hour

        return await _context.Notifications
            .Where(n => n.CompanyId == companyId)
            .Where(n => n.Module == NotificationModule.Synchronization)
            .Where(n => n.Provider == NotificationProvider.Email)
            .Where(n => n.Destination == destination)
            .Where(n => n.Comment == notificationType.ToString())
            .Where(n => n.Created >= cutoffTime)
            .Where(n => n.Status == NotificationStatus.Successful)
            .AnyAsync();
    }

    /// <summary>
    /// The row saved here is what later throttle and recovery checks find. If saving fails, the
    /// error is only logged, and a later run may send the same email again.
    /// </summary>
    private async Task LogSentNotification(Guid companyId, EventNotificationType notificationType, 
        string destination, string subject, string content, bool success)
    {
        try
        {
            // Get importer user ID
            var importerUser = await _context.Users
                .AsNoTracking()
                .FirstOrDefaultAsync(c => c.UserName == "importer");

            // The row is attributed to the user named importer when one exists; otherwise the user
            // id is null and the row is still saved.
            if (importerUser == null)
            {
                _logger.LogWarning("Importer user not found with username: {ImporterUserName}. Using null userId for notification.", "importer");
            }

            // The title reads Error for SyncError and Recovery for every other type. Comment
            // carries the type name that the history queries compare against.
            var notification = new Notification(
                importerUser?.Id,
                companyId,
                subject,
                $"Synchronization {(notificationType == EventNotificationType.SyncError ? "Error" : "Recovery")} Notification",
                content,
                NotificationModule.Synchronization,
                NotificationProvider.Email,
                destination)
            {
                Comment = notificationType.ToString(),
                Status = success ? NotificationStatus.Successful : NotificationStatus.Failed
            };

            _context.Notifications.Add(notification);
            // Saves at once for each recipient, so the per-address check for the next recipient
            // sees this row.
            await _context.SaveChangesAsync();

            _logger.LogInformation("Logged {Status} synchronization notification for company {CompanyId} to {Destination}", 
                success ? "successful" : "failed", companyId, destination);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error logging synchronization notification for company {CompanyId}", companyId);
        }
    }

    /// <summary>
    /// True when no SyncError email was sent successfully for the company in the last 8 hours, to
    /// any destination.
    /// </summary>
    private async Task<bool> CanSendFailureNotification(Guid companyId)
    {
        // Check if we've already sent a failure notification in the last 8 hours
        var cutoffTime = DateTime.UtcNow.AddHours(-8);
        var failureComment = EventNotificationType.SyncError.ToString();
        
        return !await _context.Notifications
            .AsNoTracking()
            .Where(n => n.CompanyId == companyId)
            .Where(n => n.Module == NotificationModule.Synchronization)
            .Where(n => n.Provider == NotificationProvider.Email)
            .Where(n => n.Comment == failureComment)
            .Where(n => n.Created >= cutoffTime)
            .Where(n => n.Status == NotificationStatus.Successful)
            .AnyAsync();
    }

    /// <summary>
    /// True when no SyncSuccess email was sent successfully in the last 24 hours. Together with
    /// IsRecoveryFromFailure, this allows at most one round of recovery emails per company per 24
    /// hours.
    /// </summary>
    private async Task<bool> CanSendRecoveryNotification(Guid companyId)
    {
        // Check if we've already sent a recovery notification in the last 24 hours
        var cutoffTime = DateTime.UtcNow.AddHours(-24);
        var recoveryComment = EventNotificationType.SyncSuccess.ToString();
        
        return !await _context.Notifications
            .AsNoTracking()
            .Where(n => n.CompanyId == companyId)
            .Where(n => n.Module == NotificationModule.Synchronization)
            .Where(n => n.Provider == NotificationProvider.Email)
            .Where(n => n.Comment == recoveryComment)
            .Where(n => n.Created >= cutoffTime)
            .Where(n => n.Status == NotificationStatus.Successful)
            .AnyAsync();
    }
}
