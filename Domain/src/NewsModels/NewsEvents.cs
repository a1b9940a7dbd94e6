/*
 * Declares MediatR notifications for news being published, watched, commented on or deleted, each
 * carrying the company id.
 */
using MediatR;

namespace Domain.NewsModels;

public sealed record NewsCommentAddedEvent(int NewsId, string UserId, Guid CompanyId) : INotification;

public sealed record NewsWatchedByUserEvent(int NewsId, string UserId, Guid CompanyId) : INotification;

public sealed record NewsDeletedEvent(News News, Guid CompanyId) : INotification;

public sealed record NewsCommentDeletedEvent(int NewsId, Guid CompanyId, DateTime CommentCreated) : INotification;

/// <summary>
/// NewsId is nullable, so this notification can be published without a news id.
/// </summary>
public sealed record NewsPublishedEvent(int? NewsId, Guid CompanyId) : INotification;
