/*
 * Builds the editor list of news for the current user's company: all items the access service
 * allows, each with counts, access ids, creator and modifier names and its newest comment. The
 * request carries no data, so it is a single shared instance. Handle first loads the newest
 * comment for every news item, then runs the news query, and finally pairs each listed item with
 * its comment by NewsId. The pairing is done in memory, and the names are looked up in the user
 * cache.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.CaWebAPI.Resources;
using Domain.Abstractions;
using Domain.Common;
using Application.Core.Container;

namespace Application.CaApplication.News.Queries;

/// <summary>
/// The private constructor stops callers from creating their own instances, so requests use the
/// shared Instance.
/// </summary>
public sealed record GetNewsListEditorsQuery : IRequest<Result<NewsListResponse[]>>
{
    private static readonly GetNewsListEditorsQuery DefaultInstance = new();

    public static readonly GetNewsListEditorsQuery Instance = DefaultInstance;

    private GetNewsListEditorsQuery()
    {
    }
}

public sealed class GetNewsListEditorsQueryHandler : IRequestHandler<GetNewsListEditorsQuery, Result<NewsListResponse[]>>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;
    private readonly Core.Container.ICache cache;
    private readonly IAccessService accessService;

    public GetNewsListEditorsQueryHandler(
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

    public async Task<Result<NewsListResponse[]>> Handle(
        GetNewsListEditorsQuery request,
        CancellationToken cancellationToken)
    {
        Guid companyId = currentUserService.GetCompanyIdOrThrow();

        // Groups comments by NewsId and keeps the newest of each group, so the list holds at most
        // one comment per news item.
        List<Domain.NewsComment> lastCommentsForEditors = await context.NewsComments
            .Include(x => x.User)
            .AsNoTracking()
            .GroupBy(c => c.NewsId)
            .Select(g => g.OrderByDescending(c => c.CreatedAt).FirstOrDefault()!)
            .ToListAsync(cancellationToken);

        // The Select comes before AsAsyncEnumerable, so EF translates it to SQL. The comment,
        // attachment and personalization counts and the access id lists therefore come from the
        // database without loading those collections. The access Where runs in memory because
        // IsAccessible is a .NET call. Sorting is newest publish date first, then time, priority
        // and status, all descending. Items with no publish date come last, because the default
        // comparer ranks null below any value.
        NewsListResponse[] response = await context.News
            .Where(x => x.CompanyId == companyId)
            .Select(x => new NewsListResponse(x.Id,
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
                                              false,
                                              0,
                                              x.Attachments.Count,
                                              x.UserPersonalizations.Count,
                                              new ApplicationAccessRuleSource
                                              {
                                                  AllowedGroupIds = x.AccessGroups.Select(a => a.GroupId).ToList(),
                                                  AllowedRoleIds = x.AccessRoles.Select(a => a.RoleId).ToList(),
                                                  AllowedUserIds = x.AccessUsers.Select(a => a.UserId).ToList(),
                                              }))
            .AsNoTracking()
            .AsAsyncEnumerable()
            .Where(resource => accessService.IsAccessible(resource, null))
            .OrderByDescending(x => x.PublishedAtDate)
            .ThenByDescending(x => x.PublishedAtTime)
            .ThenByDescending(x => x.Priority)
            .ThenByDescending(x => x.Status)
            .ToArrayAsync(cancellationToken);

        // The in-memory pass fills the fields that the SQL projection cannot: cached user names
        // and the matching last comment.
        foreach (NewsListResponse news in response)
        {
            news.CreatorName = GetUserDisplayName(news.CreatorId);
            news.ModifierName = GetUserDisplayName(news.ModifierId);
            // Each news id has at most one entry in the list, so FirstOrDefault finds the single
            // match or null. For example, if news 1 has comments at 10:00 and 11:00 and news 2 has
            // none, news 1 gets the 11:00 comment and news 2 gets null. The search scans the whole
            // list once for each item.
            news.LastComment = lastCommentsForEditors
                .Select(x => new NewsCommentResponse(
                    x.Id,
                    x.User.DisplayName,
                    x.UserId,
                    x.Content,
                    x.CreatedAt,
                    x.NewsId))
                .FirstOrDefault(x => x.NewsId == news.Id);
        }

        return Result<NewsListResponse[]>.Success(response);
    }

    /// <summary>
    /// Shared by the creator and modifier lookups; returns null when FindUser yields no user.
    /// </summary>
    private string? GetUserDisplayName(string? userId)
    {
        return cache.FindUser(userId)?.DisplayName;
    }
}
