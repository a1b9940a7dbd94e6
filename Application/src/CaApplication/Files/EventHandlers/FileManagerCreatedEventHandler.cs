/*
 * Handles FileManagerCreatedEvent by texting the user a file entry was created for, when the
 * company has switched this on. Entries whose File is null never reach the SMS step. That step
 * checks several things in order, and any failed check logs and returns: first the company's
 * NewDocumentNotification row must exist, be enabled and have non-blank content, then the user
 * must have a phone number in that company. The configured content is sent unchanged, with no file
 * details added. Every exception is caught and logged, so the event publisher never sees a failure
 * from this handler.
 */
using Application.Abstractions;
using Application.Core.Repositories;
using Domain.Files;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Files.EventHandlers;

public class FileManagerCreatedEventHandler : INotificationHandler<FileManagerCreatedEvent>
{
    private readonly ILogger<FileManagerCreatedEventHandler> _logger;
    private readonly INotificationService _notificationService;
    private readonly IAppDbContext _context;

    public FileManagerCreatedEventHandler(
        ILogger<FileManagerCreatedEventHandler> logger,
        INotificationService notificationService,
        IAppDbContext context)
    {
        _logger = logger;
        _notificationService = notificationService;
        _context = context;
    }

    public async Task Handle(FileManagerCreatedEvent notification, CancellationToken cancellationToken)
    {
        // Logged before the File check, so folder events are recorded too.
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);

        // Only process file creation events (not folders)
        if (notification.FileManager.File != null)
        {
            await SendNewDocumentSmsNotification(notification.FileManager, cancellationToken);
        }
    }

    /// <summary>
    /// Reads the settings and the phone number through the shared context with two separate
    /// queries. Nothing is written back.
    /// </summary>
    private async Task SendNewDocumentSmsNotification(Domain.FileManager fileManager, CancellationToken cancellationToken)
    {
        try
        {
            // Check if SMS notification is enabled for this company
            var notificationContent = await _context.EventNotificationContents
                .Where(enc => enc.CompanyId == fileManager.CompanyId && enc.Type == Domain.Enums.EventNotificationType.NewDocumentNotification)
                .Select(enc => new { enc.IsEnabled, enc.Content })
                .FirstOrDefaultAsync(cancellationToken);

            // A missing settings row and any IsEnabled value other than true are both treated as
            // disabled.
            if (notificationContent == null || notificationContent.IsEnabled != true)
            {
                _logger.LogInformation("New document SMS notification is disabled for company {CompanyId}, skipping notification", fileManager.CompanyId);
                return;
            }

            // Check if content is empty
            if (string.IsNullOrWhiteSpace(notificationContent.Content))
            {
                _logger.LogInformation("New document SMS notification content is empty for company {CompanyId}, skipping notification", fileManager.CompanyId);
                return;
            }

            // Every user of the company gets the same text for every new document, because the
            // content is not filled in per file.
            var messageContent = notificationContent.Content;

            // Get phone number for the user who received the document
            var phoneNumber = await _context.ApplicationUserCompany
                .Where(uc => uc.ApplicationUserId == fileManager.UserId && uc.CompanyId == fileManager.CompanyId)
                .Select(uc => new { uc.PhoneNumber })
                .FirstOrDefaultAsync(cancellationToken);

            if (phoneNumber != null && !string.IsNullOrWhiteSpace(phoneNumber.PhoneNumber))
            {
                // Send SMS to the user who received the document
                var smsResult = await _notificationService.SendSms(
                    fileManager.CompanyId,
                    fileManager.UserId,
                    messageContent,
                    phoneNumber.PhoneNumber);

                // SendSms reports only success or failure, and failure only logs a warning. There
                // is no retry.
                if (smsResult)
                {
                    _logger.LogInformation("SMS sent successfully to user {UserId} for new document {FileName}",
                        fileManager.UserId, fileManager.Name);
                }
                else
                {
                    _logger.LogWarning("Failed to send SMS to user {UserId} for new document {FileName}",
                        fileManager.UserId, fileManager.Name);
                }
            }
            else
            {
                _logger.LogInformation("No phone number found for user {UserId}, skipping SMS notification",
                    fileManager.UserId);
            }
        }
        catch (Exception ex)
        {
            // Query and send errors are swallowed here, so a failed notification never affects how
            // file creation completes.
            _logger.LogError(ex, "Error sending SMS notification for new document to user {UserId}", fileManager.UserId);
        }
    }
}
