/*
 * Sends each pending notification for one company and records the outcome on the notification
 * itself. Handle loads all New notifications with their content, rejects those with no destination
 * or no title and body text, and routes the rest by provider. Email sends go through SendEmail,
 * which builds arguments from the email service for the same company and posts them. The reply
 * decides whether the status becomes Successful, or Failed with the error text as the comment.
 */
namespace Application.CaApplication.Notifications.Commands.SendNotifications
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Application.Abstractions;
    using Application.Core.Email;
    using Domain.Enums;
    using MediatR;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Logging;

    public class SendNotificationsCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        ILogger<SendNotificationsCommand> logger,
        IEmailService emailService)
        : IRequestHandler<SendNotificationsCommand>
    {
        private readonly IAppDbContext _context = context;
        private readonly ICurrentUserService _currentUserService = currentUserService;
        private readonly IEmailService _emailService = emailService;

        public async Task Handle(SendNotificationsCommand request, CancellationToken cancellationToken)
        {
            // An explicit company on the request takes precedence. Otherwise the current user's
            // company is used, and if both are null the nullable's Value throws before any query
            // runs.
            var companyId = request.CompanyId ?? _currentUserService.CompanyId!.Value;

            var notifications = await _context.Notifications
                .Include(x => x.Content)
                .Where(x => x.Status == NotificationStatus.New)
                .Where(x => x.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            foreach (var notification in notifications)
            {
                // Only null or "" fail here, so a whitespace-only destination passes on to the
                // provider.
                if (string.IsNullOrEmpty(notification.Destination))
                {
                    notification.Status = NotificationStatus.Failed;
                    notification.Comment = "Empty destination";
                    continue;
                }

                // A missing Content object counts as empty through the null-conditional, and
                // short-circuiting means the body is read only when Content is non-null.
                if (string.IsNullOrWhiteSpace(notification.Content?.Title) || string.IsNullOrWhiteSpace(notification.Content.Content))
                {
                    notification.Status = NotificationStatus.Failed;
                    notification.Comment = "Empty content or title";
                    continue;
                }

                switch (notification.Provider)
                {
                    case NotificationProvider.Push:
                        throw new NotImplementedException();
                    case NotificationProvider.Email:
                        var result = await SendEmail(companyId, notification.Destination, notification.Content.Title, notification.Content.Content);
                        if (result.Sent)
                        {
                            notification.Status = NotificationStatus.Successful;
                        }
                        else
                        {
                            notification.Status = NotificationStatus.Failed;
                            notification.Comment = result.ErrorText;
                        }

                        break;
                    case NotificationProvider.Sms:
                        throw new NotImplementedException();
                    case NotificationProvider.None:
                        throw new NotImplementedException();
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Saving after each sent notification keeps its status even if a later one throws.
                // The rejected ones skip this save, so they are written at the latest by the next
                // save.
                await _context.SaveChangesAsync(cancellationToken);
            }

            // This final save persists statuses set on rejected notifications that no later save
            // in the loop has covered.
            await _context.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Fresh arguments are requested for each email, and the service's (Sent, ErrorText) reply
        /// is returned unchanged for the caller to map onto the notification.
        /// </summary>
        private async Task<(bool Sent, string ErrorText)> SendEmail(Guid companyId, string to, string title, string content)
        {
            var args = await _emailService.CreateArgs(companyId, _context);
            args.IsBodyHtml = true;
            args.Body = content;
            args.Subject = title;
            args.To = to;

            return await _emailService.Post(args);
        }
    }
}
