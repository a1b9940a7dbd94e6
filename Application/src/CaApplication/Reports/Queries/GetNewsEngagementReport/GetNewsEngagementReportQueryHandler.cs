/*
 * Builds a per-department engagement report for a company's news: it selects news by title and
 * effective date, works out which users each news item was meant for, then sorts every in-scope
 * user into clicked, viewed without clicking, or not read. Handle takes the audience either from a
 * saved report's accesses (through a MediatR query) or from all enabled company users.
 * BuildRecipientUsersByNews narrows that audience per news item using direct, role and group
 * accesses. A view or click counts only if the user was a recipient of that same news item, and
 * the department rows are summed into the summary.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.CaApplication.Reports.Queries.GetReportData;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Enums;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ApplicationUser = Domain.ApplicationUser;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport;

public sealed class GetNewsEngagementReportQueryHandler : IRequestHandler<GetNewsEngagementReportQuery, NewsEngagementReportResponse>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;
    private readonly ISender sender;
    /// <summary>
    /// When a saved report id is given, the report must have this origin; the query compares the
    /// two as ints.
    /// </summary>
    private const ReportOrigin NewsEngagementReportOrigin = ReportOrigin.NewsViewClickRates;

    public GetNewsEngagementReportQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        ISender sender)
    {
        this.context = context;
        this.currentUserService = currentUserService;
        this.sender = sender;
    }

    public async Task<NewsEngagementReportResponse> Handle(GetNewsEngagementReportQuery request, CancellationToken cancellationToken)
    {
        // Tenant scope: news, reports, link clicks and department groups below are all restricted
        // to this company id.
        var companyId = currentUserService.GetCompanyIdOrThrow();

        var startDate = request.StartDate?.ToDateTime();
        var endDate = request.EndDate?.ToDateTime();

        // The order is checked only when both bounds are given, and equal dates pass. Either bound
        // alone gives an open-ended, inclusive range.
        if (startDate.HasValue && endDate.HasValue && startDate > endDate)
        {
            throw new ArgumentException("startDate cannot be higher then endDate");
        }

        var newsQuery = context.News
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId);

        if (!string.IsNullOrWhiteSpace(request.NewsTitle))
        {
            var titleFilter = request.NewsTitle.Trim();
            newsQuery = newsQuery.Where(x => x.Title.Contains(titleFilter));
        }

        if (startDate.HasValue)
        {
            // A news item's effective date is PublishedAt when set, otherwise CreatedAt. For
            // example, an unpublished item created inside the range is still selected.
            newsQuery = newsQuery.Where(x => (x.PublishedAt != null ? x.PublishedAt.Value : x.CreatedAt) >= startDate.Value);
        }

        if (endDate.HasValue)
        {
            newsQuery = newsQuery.Where(x => (x.PublishedAt != null ? x.PublishedAt.Value : x.CreatedAt) <= endDate.Value);
        }

        // The ids are materialised because later queries reuse them as Contains lists and as keys
        // of the recipient map.
        var selectedNewsIds = await newsQuery.Select(x => x.Id).ToListAsync(cancellationToken);

        // With no matching news, the handler returns an all-zero report before any audience or
        // activity lookups.
        if (selectedNewsIds.Count == 0)
        {
            return new NewsEngagementReportResponse
            {
                NewsCount = 0,
                Departments = new List<NewsEngagementDepartmentRow>(),
                Summary = new NewsEngagementSummaryRow(0, 0, 0, 0, 0)
            };
        }

        HashSet<string> reportRecipientUserIds;
        // A saved report must exist in this company with the engagement origin, or an
        // ArgumentException is thrown. Its accesses and user filter then define the audience.
        if (request.Id != null)
        {
            var report = await context.Reports
                .AsNoTracking()
                .Include(x => x.Accesses)
                .FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId && (int)x.Origin == (int)NewsEngagementReportOrigin, cancellationToken);

            if (report == null)
            {
                throw new ArgumentException("report not found");
            }

            var accessibleUsers = await sender.Send(new GetAccessibleUsersQuery(report.Accesses.ToList(), report.UserFilter), cancellationToken);
            reportRecipientUserIds = accessibleUsers.Select(x => x.Id).ToHashSet(StringComparer.Ordinal);
        }
        else
        {
            // With no report id, the audience is every user who has a non-disabled link to this
            // company.
            reportRecipientUserIds = (await context.Users
                    .AsNoTracking()
                    .Where(user => user.ApplicationUserCompany.Any(company => company.CompanyId == companyId && company.Disabled == false))
                    .Select(user => user.Id)
                    .ToListAsync(cancellationToken))
                .ToHashSet(StringComparer.Ordinal);
        }

        // Each set holds only audience users, so allRecipientUserIds is the audience limited to
        // people who received at least one selected item.
        var recipientUsersByNews = await BuildRecipientUsersByNews(selectedNewsIds, reportRecipientUserIds, cancellationToken);
        var allRecipientUserIds = recipientUsersByNews
            .SelectMany(item => item.Value)
            .Distinct(StringComparer.Ordinal)
            .ToList();

        // Group memberships are loaded only for actual recipients, so their departments can be
        // resolved in memory.
        var users = await context.Users
            .AsNoTracking()
            .Include(user => user.Groups)
            .ThenInclude(group => group.Group)
            .Where(user => allRecipientUserIds.Contains(user.Id))
            .ToListAsync(cancellationToken);

        var userDepartments = users
            .Select(user =>
            {
                // The department is the first membership in a group of this company that is
                // flagged Worker or WorkerErp; when several match, the order of Groups decides.
                // Users with none are dropped by the Where below and never appear in any count.
                var group = user.Groups.FirstOrDefault(group =>
                    group.Group != null &&
                    group.Group.CompanyId == companyId &&
                    (group.Worker || group.WorkerErp));

                return new UserDepartmentInfo(
                    user.Id,
                    group?.GroupId,
                    group?.Group?.Name);
            })
            .Where(user => user.DepartmentId.HasValue)
            .ToList();

        // DepartmentIds applies only when IncludeAllDepartments is false. An empty list removes
        // every user, which yields no rows and a zero summary.
        if (!request.IncludeAllDepartments)
        {
            userDepartments = userDepartments
                .Where(user => request.DepartmentIds.Contains(user.DepartmentId!.Value))
                .ToList();
        }

        // Views and clicks are then limited to recipients who have a department that survived the
        // filter.
        var scopedUserIds = userDepartments
            .Select(user => user.Id)
            .ToHashSet(StringComparer.Ordinal);

        var seenQuery = context.NewsWatched
            .AsNoTracking()
            .Where(x => selectedNewsIds.Contains(x.NewsId))
            .Where(x => scopedUserIds.Contains(x.UserId));

        if (startDate.HasValue)
        {
            // The view window is tested against LastWatched, not against the news item's date.
            seenQuery = seenQuery.Where(x => x.LastWatched >= startDate.Value);
        }

        if (endDate.HasValue)
        {
            seenQuery = seenQuery.Where(x => x.LastWatched <= endDate.Value);
        }

        var seenUsers = await seenQuery
            .Select(x => new { x.NewsId, x.UserId })
            .ToListAsync(cancellationToken);

        // A view counts only when the viewer is a recipient of that particular news item. The
        // result holds distinct users across all selected news, so viewing any one item marks the
        // user as viewed.
        var confirmedViewUsers = seenUsers
            .Where(item =>
                recipientUsersByNews.TryGetValue(item.NewsId, out var recipientUserIds) &&
                recipientUserIds.Contains(item.UserId))
            .Select(item => item.UserId)
            .Distinct()
            .ToList();

        // Clicks are filtered by company as well as by news id, and the date window is tested
        // against the click's CreatedAt.
        var clicksQuery = context.NewsLinkClicks
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId)
            .Where(x => selectedNewsIds.Contains(x.NewsId))
            .Where(x => scopedUserIds.Contains(x.UserId));

        if (startDate.HasValue)
        {
            clicksQuery = clicksQuery.Where(x => x.CreatedAt >= startDate.Value);
        }

        if (endDate.HasValue)
        {
            clicksQuery = clicksQuery.Where(x => x.CreatedAt <= endDate.Value);
        }

        var confirmedClickUsers = (await clicksQuery
                .Select(x => new { x.NewsId, x.UserId })
                .ToListAsync(cancellationToken))
            .Where(item =>
                recipientUsersByNews.TryGetValue(item.NewsId, out var recipientUserIds) &&
                recipientUserIds.Contains(item.UserId))
            .Select(item => item.UserId)
            .Distinct()
            .ToList();

        // Removing clicked users from the viewed set makes the categories exclusive, and clicking
        // takes precedence. For example, if A clicked and viewed and B only viewed: clicked {A},
        // viewed without click {B}, engaged {A, B}.
        var clickedUsers = confirmedClickUsers.ToHashSet(StringComparer.Ordinal);
        var viewedUsers = confirmedViewUsers.ToHashSet(StringComparer.Ordinal);
        viewedUsers.ExceptWith(clickedUsers);
        var engagedUserIds = Enumerable.Concat(clickedUsers, viewedUsers).ToHashSet(StringComparer.Ordinal);

        // Users are grouped by department id and name, with a fixed label when the name is null.
        // Rows are ordered by name using ordinal comparison.
        var departments = userDepartments
            .GroupBy(user => new
            {
                DepartmentId = user.DepartmentId!.Value,
                DepartmentName = user.DepartmentName ?? "Brak działu"
            })
            .OrderBy(group => group.Key.DepartmentName, StringComparer.Ordinal)
            .Select(group =>
            {
                var totalUsersCount = group.Count();
                var clickedUsersCount = group.Count(user => clickedUsers.Contains(user.Id));
                var viewedWithoutClickUsersCount = group.Count(user => viewedUsers.Contains(user.Id));
                var engagedUsersCount = group.Count(user => engagedUserIds.Contains(user.Id));
                // Every count comes from members of the same group, so engaged never exceeds
                // total. For example, 10 users with 3 clicked and 2 viewed only give 5 engaged and
                // 5 not read.
                var notReadUsersCount = Math.Max(totalUsersCount - engagedUsersCount, 0);

                return new NewsEngagementDepartmentRow(
                    group.Key.DepartmentId,
                    group.Key.DepartmentName,
                    clickedUsersCount,
                    viewedWithoutClickUsersCount,
                    notReadUsersCount,
                    engagedUsersCount,
                    totalUsersCount);
            })
            .ToList();

        // Each user belongs to exactly one department row, so these sums count every user once.
        return new NewsEngagementReportResponse
        {
            NewsCount = selectedNewsIds.Count,
            Departments = departments,
            Summary = new NewsEngagementSummaryRow(
                departments.Sum(x => x.ClickedUsersCount),
                departments.Sum(x => x.ViewedWithoutClickUsersCount),
                departments.Sum(x => x.NotReadUsersCount),
                departments.Sum(x => x.EngagedUsersCount),
                departments.Sum(x => x.TotalUsersCount))
        };
    }

    /// <summary>
    /// Returns, for every selected news id, the set of scopedUsers who may see it. Role and group
    /// members are fetched already limited to scopedUsers, but direct user accesses are not, which
    /// is why the final loop intersects them.
    /// </summary>
    private async Task<Dictionary<int, HashSet<string>>> BuildRecipientUsersByNews(
        List<int> selectedNewsIds,
        HashSet<string> scopedUsers,
        CancellationToken cancellationToken)
    {
        var directUsers = await context.NewsUserAccesses
            .AsNoTracking()
            .Where(item => selectedNewsIds.Contains(item.NewsId))
            .Select(item => new { item.NewsId, item.UserId })
            .ToListAsync(cancellationToken);

        var roleAccesses = await context.NewsRoleAccesses
            .AsNoTracking()
            .Where(item => selectedNewsIds.Contains(item.NewsId))
            .Select(item => new { item.NewsId, item.RoleId })
            .ToListAsync(cancellationToken);

        var groupAccesses = await context.NewsGroupAccesses
            .AsNoTracking()
            .Where(item => selectedNewsIds.Contains(item.NewsId))
            .Select(item => new { item.NewsId, item.GroupId })
            .ToListAsync(cancellationToken);

        var roleIds = roleAccesses.Select(item => item.RoleId).Distinct().ToList();
        var groupIds = groupAccesses.Select(item => item.GroupId).Distinct().ToList();

        // The database round trip is skipped when no selected news has a role access. The GroupBy
        // produces one entry per role, holding its distinct audience members.
        var usersByRole = roleIds.Count == 0
            ? new Dictionary<int, List<string>>()
            : await context.ApplicationRoleApplicationUser
                .AsNoTracking()
                .Where(item => roleIds.Contains(item.ApplicationRoleId))
                .Where(item => scopedUsers.Contains(item.ApplicationUserId))
                .GroupBy(item => item.ApplicationRoleId)
                .ToDictionaryAsync(
                    group => group.Key,
                    group => group.Select(item => item.ApplicationUserId).Distinct().ToList(),
                    cancellationToken);

        var usersByGroup = groupIds.Count == 0
            ? new Dictionary<int, List<string>>()
            : await context.ApplicationUserGroup
                .AsNoTracking()
                .Where(item => groupIds.Contains(item.GroupId))
                .Where(item => scopedUsers.Contains(item.ApplicationUserId))
                .GroupBy(item => item.GroupId)
                .ToDictionaryAsync(
                    group => group.Key,
                    group => group.Select(item => item.ApplicationUserId).Distinct().ToList(),
                    cancellationToken);

        // Every selected id gets its own empty set first, so the indexing below cannot miss;
        // access rows were fetched only for these ids.
        var recipientUsersByNews = selectedNewsIds.ToDictionary(newsId => newsId, _ => new HashSet<string>(StringComparer.Ordinal));

        foreach (var access in directUsers)
        {
            recipientUsersByNews[access.NewsId].Add(access.UserId);
        }

        foreach (var access in roleAccesses)
        {
            // A role with no audience members has no entry in the dictionary and adds nobody.
            if (usersByRole.TryGetValue(access.RoleId, out var userIds))
            {
                foreach (var userId in userIds)
                {
                    recipientUsersByNews[access.NewsId].Add(userId);
                }
            }
        }

        foreach (var access in groupAccesses)
        {
            if (usersByGroup.TryGetValue(access.GroupId, out var userIds))
            {
                foreach (var userId in userIds)
                {
                    recipientUsersByNews[access.NewsId].Add(userId);
                }
            }
        }

        foreach (var newsId in selectedNewsIds)
        {
            var recipientUserIds = recipientUsersByNews[newsId];
            // A news item with no access rows of any kind is treated as visible to the whole
            // audience. A news item whose access rows resolve to no audience users ends up with an
            // empty set instead.
            if (!directUsers.Any(access => access.NewsId == newsId) &&
                !roleAccesses.Any(access => access.NewsId == newsId) &&
                !groupAccesses.Any(access => access.NewsId == newsId))
            {
                recipientUsersByNews[newsId] = new HashSet<string>(scopedUsers, StringComparer.Ordinal);
            }
            else
            {
                recipientUserIds.IntersectWith(scopedUsers);
            }
        }

        return recipientUsersByNews;
    }

    /// <summary>
    /// Both department fields are null when no qualifying group exists; such rows are discarded
    /// before counting.
    /// </summary>
    private sealed record UserDepartmentInfo(
        string Id,
        int? DepartmentId,
        string? DepartmentName);
}
