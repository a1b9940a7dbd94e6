/*
 * Records at most one link click per user for each published news item in the caller's company,
 * and returns success even when nothing is written. Handle takes the company and user from the
 * current user service, loads the news item with its access lists and the user's group and role
 * ids, and checks visibility with IsNewsAccessible. Only then does it insert a click stamped with
 * the injected clock.
 */
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Domain.Enums;

namespace Application.CaApplication.News.Commands;

public sealed class TrackNewsLinkClickCommandHandler : ICommandHandler<TrackNewsLinkClickCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IDateTime _dateTime;

    public TrackNewsLinkClickCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        IDateTime dateTime)
    {
        _context = context;
        _currentUserService = currentUserService;
        _dateTime = dateTime;
    }

    public async Task<Result> Handle(TrackNewsLinkClickCommand request, CancellationToken cancellationToken)
    {
        // Ids of zero or below return success before the company or user is looked up.
        if (request.NewsId <= 0)
        {
            return Result.Success();
        }

        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var userId = _currentUserService.GetUserIdOrThrow();

        var news = await _context.News
            .AsNoTracking()
            .Include(x => x.AccessUsers)
            .Include(x => x.AccessGroups)
            .Include(x => x.AccessRoles)
            .FirstOrDefaultAsync(x => x.Id == request.NewsId && x.CompanyId == companyId && x.Status == NewsStatus.Published, cancellationToken);

        // A missing, unpublished or other-company item is ignored rather than reported as an
        // error.
        if (news is null)
        {
            return Result.Success();
        }

        var user = await _context.Users
            .AsNoTracking()
            .Include(x => x.Groups)
            .Include(x => x.ApplicationRoleApplicationUser)
            .Where(x => x.Id == userId)
            .Select(x => new UserAccessInfo(
                x.Id,
                x.Groups.Select(group => group.GroupId).ToList(),
                x.ApplicationRoleApplicationUser.Select(role => role.ApplicationRoleId).ToList()))
            .FirstOrDefaultAsync(cancellationToken);

        if (user is null || !IsNewsAccessible(news, user))
        {
            return Result.Success();
        }

        // Each user is counted once per news item, so a repeat click returns success without a
        // write.
        var alreadyCounted = await _context.NewsLinkClicks
            .AsNoTracking()
            .AnyAsync(log => log.CompanyId == companyId && log.NewsId == request.NewsId && log.UserId == userId, cancellationToken);

        if (alreadyCounted)
        {
            return Result.Success();
        }

        _context.NewsLinkClicks.Add(NewsLinkClick.Create(companyId, request.NewsId, userId, _dateTime.Now));
        await _context.SaveChangesAsync(cancellationToken);
        return Result.Success();
    }

    private static bool IsNewsAccessible(Domain.News news, UserAccessInfo user)
    {
        // User ids are strings compared ordinally, so the match is case-sensitive.
        var userAccess = news.AccessUsers.Select(access => access.UserId).ToHashSet(StringComparer.Ordinal);
        var groupAccess = news.AccessGroups.Select(access => access.GroupId).ToHashSet();
        var roleAccess = news.AccessRoles.Select(access => access.RoleId).ToHashSet();

        // When all three access lists are empty, the item is open to every user in the company.
        if (userAccess.Count == 0 && groupAccess.Count == 0 && roleAccess.Count == 0)
        {
            return true;
        }

        // One match is enough: a user in group 5 sees news limited to groups {5, 9}, even if its
        // user list leaves them out.
        return userAccess.Contains(user.UserId)
            || user.GroupIds.Any(groupAccess.Contains)
            || user.RoleIds.Any(roleAccess.Contains);
    }

    private sealed record UserAccessInfo(string UserId, List<int> GroupIds, List<int> RoleIds);
}
