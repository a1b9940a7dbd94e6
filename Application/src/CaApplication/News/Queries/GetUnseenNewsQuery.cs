/*
 * Loads the company's published news with their access lists and only the caller's watch rows,
 * filters them in memory through the access service, then tallies unopened posts and pending
 * comments; the query itself carries no data.
 */
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Queries;

public sealed record GetUnseenNewsQuery : IRequest<UnSeenNews>
{
    /// <summary>
    /// One shared instance is enough because the query has no fields; the private constructor stops
    /// other code from calling new.
    /// </summary>
    public static readonly GetUnseenNewsQuery Instance = new();

    private GetUnseenNewsQuery()
    {
    }
}

/// <summary>
/// Counts, over the published news the caller may see, those the caller has never opened, and the
/// new comments waiting on the ones already opened.
/// </summary>
public sealed class GetUnseenNewsQueryHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    IAccessService accessService)
    : IRequestHandler<GetUnseenNewsQuery, UnSeenNews>
{
    public async Task<UnSeenNews> Handle(GetUnseenNewsQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var userId = currentUserService.GetUserIdOrThrow();

        // The Watched include is filtered to the caller, so each loaded item's Watched holds only
        // this user's rows.
        var publishedNews = await context.News
            .AsNoTracking()
            .Include(x => x.AccessRoles)
            .Include(x => x.AccessGroups)
            .Include(x => x.AccessUsers)
            .Include(x => x.Watched.Where(w => w.UserId == userId))
            .Where(x => x.CompanyId == companyId && x.Status == NewsStatus.Published)
            .ToListAsync(cancellationToken);

        var news = 0;
        var comments = 0;
        foreach (var item in publishedNews.Where(x => accessService.IsAccessible(x, companyId, userId)))
        {
            // For example, three accessible posts, one unopened and two opened with 2 and 1 new
            // comments, give news 1 and comments 3.
            if (item.Watched.Count == 0)
                news++;
            else
                comments += item.Watched.Sum(w => w.NewCommentsToSee);
        }

        return new UnSeenNews(news, comments);
    }
}
