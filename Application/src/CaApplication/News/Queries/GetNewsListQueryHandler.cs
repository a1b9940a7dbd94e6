/*
 * Reads the company's published posts in one database query, projecting each to a list response
 * together with its access lists and the caller's own personalization row. It then filters by
 * access and applies personal overrides in memory, sorts, and runs a second query for the newest
 * comment of each remaining post. A final loop fills creator and modifier names from the user
 * cache and attaches that comment by setting properties on the response records after sorting.
 */
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.CaWebAPI.Resources;
using Domain.Common;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Queries;

/// <summary>
/// Lists the published posts of the caller's company that the caller may see, newest publish date
/// first, with the caller's read state, new comments and personal text, and the newest comment.
/// </summary>
public sealed class GetNewsListQueryHandler : IRequestHandler<GetNewsListQuery, Result<NewsListResponse[]>>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;
    /// <summary>
    /// Used only to turn creator and modifier ids into display names.
    /// </summary>
    private readonly Core.Container.ICache cache;
    private readonly IAccessService accessService;

    public GetNewsListQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        Core.Container.ICache cache,
        IAccessService accessService)
    {
        this.context = context;
        this.currentUserService = currentUserService;
        this.cache = cache;
        this.accessService = accessService;
    }

    public async Task<Result<NewsListResponse[]>> Handle(GetNewsListQuery request, CancellationToken cancellationToken)
    {
        // Both ids throw when the caller has none, so nothing below runs for an anonymous caller.
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var userId = currentUserService.GetUserIdOrThrow();

        // The projection runs in the database. Watched.Any tells whether the caller watches the
        // post, the Sum adds the caller's unseen comment counts, and UserPersonalizations.Count
        // counts rows of all users, not only the caller. The group, role and user id lists are
        // loaded here so the access check can run in memory afterwards.
        var news = await context.News
            .Where(x => x.CompanyId == companyId && x.Status == NewsStatus.Published)
            .Select(x => new
            {
                Response = new NewsListResponse(x.Id,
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
                    x.Comments.Count,
                    x.Watched.Any(w => w.UserId == userId),
                    x.Watched.Where(w => w.UserId == userId).Sum(w => w.NewCommentsToSee),
                    x.Attachments.Count,
                    x.UserPersonalizations.Count,
                    new ApplicationAccessRuleSource
                    {
                        AllowedGroupIds = x.AccessGroups.Select(a => a.GroupId).ToList(),
                        AllowedRoleIds = x.AccessRoles.Select(a => a.RoleId).ToList(),
                        AllowedUserIds = x.AccessUsers.Select(a => a.UserId).ToList(),
                    }),
                Personalization = x.UserPersonalizations
                    .Where(p => p.UserId == userId)
                    .Select(p => new { p.Link, p.LinkTitle, p.Message, p.PostTitle })
                    .FirstOrDefault()
            })
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        // Access is checked per row after loading. A personalization replaces the title only when
        // its PostTitle is not blank, while the content is always passed through
        // NewsContentResolver; "with" makes a changed copy of the record. Sorting is newest date,
        // then newest time, then highest priority, so two posts on one day at 10:00 and 08:00 list
        // the 10:00 one first, and posts with no publish date, which compare as lowest, come last.
        var response = news
            .Where(x => accessService.IsAccessible(x.Response, null))
            .Select(x => x.Personalization == null
                ? x.Response
                : x.Response with
                {
                    Title = string.IsNullOrWhiteSpace(x.Personalization.PostTitle) ? x.Response.Title : x.Personalization.PostTitle,
                    Content = NewsContentResolver.Resolve(x.Response.Content, x.Personalization.Link,
                        x.Personalization.LinkTitle, x.Personalization.Message)
                })
            .OrderByDescending(x => x.PublishedAtDate)
            .ThenByDescending(x => x.PublishedAtTime)
            .ThenByDescending(x => x.Priority)
            .ToArray();

        // Only ids of posts that passed the access filter are used, so comments of hidden posts
        // are never loaded.
        var newsIds = response.Select(x => x.Id).ToList();
        // Groups comments by post and keeps the one with the latest CreatedAt. User is included so
        // the loop below can read its display name.
        var lastComments = await context.NewsComments
            .Include(x => x.User)
            .AsNoTracking()
            .Where(c => newsIds.Contains(c.NewsId))
            .GroupBy(c => c.NewsId)
            .Select(g => g.OrderByDescending(c => c.CreatedAt).FirstOrDefault()!)
            .ToListAsync(cancellationToken);

        // The items are the sorted records, so setting properties here changes the returned array
        // in place.
        foreach (var item in response)
        {
            // A user missing from the cache leaves the name null.
            item.CreatorName = cache.FindUser(item.CreatorId)?.DisplayName;
            item.ModifierName = cache.FindUser(item.ModifierId)?.DisplayName;
            // A post with no comments gets a null LastComment.
            item.LastComment = lastComments
                .Where(c => c.NewsId == item.Id)
                .Select(c => new NewsCommentResponse(c.Id, c.User.DisplayName, c.UserId, c.Content, c.CreatedAt, c.NewsId))
                .FirstOrDefault();
        }

        // Always succeeds; no matching posts gives an empty array.
        return Result<NewsListResponse[]>.Success(response);
    }
}
