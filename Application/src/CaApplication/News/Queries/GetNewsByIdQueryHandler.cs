/*
 * Returns one news post for the current user, with its comments, attachments, access rules and
 * author names. The handler validates the id and reads the user's watch record for the count of
 * unseen comments. It loads the post with its related rows, hides unpublished posts from
 * non-editors and applies the user's personalization. It then flags the newest comments as new and
 * publishes NewsWatchedByUserEvent before returning.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Container;
using Application.CaApplication.News.Queries.Attachments;
using Application.CaWebAPI.Resources;
using Domain.Common;
using Domain.Enums;
using Domain.NewsModels;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Queries;

public sealed class GetNewsByIdQueryHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    ICache cache,
    IPublisher publisher)
    : IRequestHandler<GetNewsByIdQuery, Result<NewsByIdResponse>>
{
    public async Task<Result<NewsByIdResponse>> Handle(GetNewsByIdQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var userId = currentUserService.UserId;

        // Zero and negative ids are rejected here, before any database work.
        if (request.Id < 1)
        {
            return Result<NewsByIdResponse>.Failure(["Id can't be less then 1"], HttpStatusCode.BadRequest);
        }

        // The watch record is read before NewsWatchedByUserEvent is published at the end of the
        // method.
        var newsWatched = await context.NewsWatched
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.NewsId == request.Id && x.UserId == userId, cancellationToken);

        // Without a watch record, no comment is flagged as new.
        var newCommentsToSee = newsWatched?.NewCommentsToSee ?? 0;

        // AsAsyncEnumerable moves the Select to the client, so the record constructor, date and
        // time splitting and newest-first comment ordering run in memory on the loaded entity.
        var newsResponse = await context.News
            .Include(news => news.Comments)
            .ThenInclude(newsComment => newsComment.User)
            .Include(news => news.Image)
            .Include(news => news.AccessGroups)
            .Include(news => news.AccessRoles)
            .Include(news => news.AccessUsers)
            .Include(news => news.Attachments)
            .Where(news => news.Id == request.Id && news.CompanyId == companyId)
            .AsNoTracking()
            .AsAsyncEnumerable()
            .Select(x => new NewsByIdResponse(
                x.Id,
                x.Title,
                x.Content,
                x.Type,
                x.Priority,
                x.PublishedAt.HasValue ? DateOnly.FromDateTime(x.PublishedAt.Value) : null,
                x.PublishedAt.HasValue ? TimeOnly.FromDateTime(x.PublishedAt.Value) : null,
                x.PublishedTo.HasValue ? DateOnly.FromDateTime(x.PublishedTo.Value) : null,
                x.PublishedTo.HasValue ? TimeOnly.FromDateTime(x.PublishedTo.Value) : null,
                x.Status,
                x.Image != null,
                x.CreatedAt,
                x.CreatorId,
                x.ModifiedAt,
                x.ModifierId,
                x.Comments.Select(c
                    => new NewsCommentResponse(c.Id, c.User.DisplayName, c.UserId, c.Content, c.CreatedAt, c.NewsId))
                    .OrderByDescending(c => c.CreatedAt).ToList(),
                x.Attachments.Select(a => new NewsAttachmentListItemResponse()
                {
                    Id = a.Id,
                    Name = a.Type,
                    Size = a.Size,
                }).ToList(),
                new ApplicationAccessRuleSource()
                {
                    AllowedGroupIds = x.AccessGroups.Select(a => a.GroupId).ToList(),
                    AllowedRoleIds = x.AccessRoles.Select(a => a.RoleId).ToList(),
                    AllowedUserIds = x.AccessUsers.Select(a => a.UserId).ToList(),
                }))
            .FirstOrDefaultAsync(cancellationToken);

        // A post that exists but is not Published is reported as not found to anyone for whom
        // IsNewsEditor is false, exactly like a missing post.
        if (newsResponse == null || (!currentUserService.IsNewsEditor() && newsResponse.Status != NewsStatus.Published))
        {
            return Result<NewsByIdResponse>.Failure(["News not found"], HttpStatusCode.NotFound);
        }

        // A personalization belongs to one user and one post; without a row, the stored title and
        // content are kept.
        var personalization = await context.NewsUserPersonalizations
            .AsNoTracking()
            .Where(item => item.NewsId == newsResponse.Id && item.UserId == userId)
            .Select(item => new
            {
                item.Link,
                item.LinkTitle,
                item.Message,
                item.PostTitle,
            })
            .FirstOrDefaultAsync(cancellationToken);

        if (personalization != null)
        {
            // A blank personal title keeps the stored title, and the content is rebuilt by
            // NewsContentResolver from the personal link, link title and message.
            newsResponse = newsResponse with
            {
                Title = string.IsNullOrWhiteSpace(personalization.PostTitle) ? newsResponse.Title : personalization.PostTitle,
                Content = NewsContentResolver.Resolve(
                    newsResponse.Content,
                    personalization.Link,
                    personalization.LinkTitle,
                    personalization.Message),
            };
        }

        // Zmieniam Id na nazwę autora/modyfikującego, ponieważ GetById musi zwrócić nazwę
        newsResponse.CreatorName = GetUserDisplayName(newsResponse.CreatorId);
        newsResponse.ModifierName = GetUserDisplayName(newsResponse.ModifierId);

        // mark as news which comment count should be seen
        if (newCommentsToSee > 0)
        {
            // The comments are newest first, so the first N are the unseen ones. N is capped at
            // the list length, so 5 unseen with 3 comments flags all 3.
            var commentsToSeeCount = newCommentsToSee > newsResponse.Comments.Count 
                ? newsResponse.Comments.Count 
                : newCommentsToSee;

            for (var i = 0; i < commentsToSeeCount; i++)
            {
                newsResponse.Comments[i].New = true;
            }
        }

        // send mediatr event to read news notify
        await publisher.Publish(new NewsWatchedByUserEvent(newsResponse.Id, userId, companyId), cancellationToken);


        // The event is awaited above, so its handlers have run by the time the response is
        // returned.
        return Result<NewsByIdResponse>.Success(newsResponse);
    }

    /// <summary>
    /// The lookup uses the user cache, not the database; an id the cache does not know yields a
    /// null name.
    /// </summary>
    private string? GetUserDisplayName(string userId)
    {
        return cache.FindUser(userId)?.DisplayName;
    }
}
