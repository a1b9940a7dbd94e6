/*
 * Builds a notification with its title, subtitle and body content and stores it for a company. The
 * company is resolved from the current user first and from the command second. The handler adds
 * the entity and saves it in one call. The validator checks only that UserId is present.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Exceptions;
using Domain;
using Domain.Enums;
using FluentValidation;
using MediatR;

namespace Application.CaApplication.Notifications.Commands.CreateNotification;

public class CreateNotificationCommand : IRequest
{
    public string UserId { get; set; }
    public Guid? CompanyId { get; set; }
    public NotificationStatus Status { get; set; }
    public NotificationModule Module { get; set; }
    public NotificationProvider Provider { get; set; }
    public string Destination { get; set; }
    public string? Comment { get; set; }
    public string ContentTitle { get; set; }
    public string ContentSubTitle { get; set; }
    public string ContentContent { get; set; }
}

public class CreateNotificationCommandHandler : IRequestHandler<CreateNotificationCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    
    public CreateNotificationCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task Handle(CreateNotificationCommand request, CancellationToken cancellationToken)
    {
        // The current user's company wins over the command's value. For example, a user in company
        // A sending CompanyId B stores A. A user with no company sending B stores B. If both are
        // null, SepException is thrown before anything is built.
        var companyId = (_currentUserService.CompanyId ?? request.CompanyId) ?? throw new SepException("CompanyId cannot be null.");

        // The content object is attached through the Content navigation, so it is saved together
        // with the notification.
        var notificationContent =
            new NotificationContent(request.ContentTitle, request.ContentSubTitle, request.ContentContent);

        var notification = new Notification
        {
            Comment = request.Comment,
            Module = request.Module,
            Provider = request.Provider,
            Status = request.Status,
            Destination = request.Destination,
            Content = notificationContent,
            CompanyId = companyId,
            UserId = request.UserId,
        };

        // Add only starts tracking; nothing is written until SaveChangesAsync on the next line.
        _context.Notifications.Add(notification);

        await _context.SaveChangesAsync(cancellationToken);
    }
}

/// <summary>
/// Only UserId is checked, so null or empty Destination and content strings reach the handler
/// unchanged.
/// </summary>
public class CreateNotificationValidator : AbstractValidator<CreateNotificationCommand>
{
    public CreateNotificationValidator()
    {
        RuleFor(x => x.UserId).NotEmpty().WithMessage("UserId is required.");
    }
}
