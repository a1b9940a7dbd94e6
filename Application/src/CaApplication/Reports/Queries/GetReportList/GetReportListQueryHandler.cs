/*
 * Returns the current company's reports that the current user may see, grouped by category. Handle
 * loads every report of the company together with its role accesses and access groups.
 * GetAccessibleReports then filters them lazily against the cached user's group and role ids for
 * that company. Each remaining report is mapped to a ReportBrief and grouped by its Category into
 * containers.
 */
using Application.Abstractions;
using Application.Core.Container;
using AutoMapper;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Reports.Queries.GetReportList
{
    public class GetReportListQueryHandler : IRequestHandler<GetReportListQuery, ICollection<ReportGroupByCategoryContainer>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;
        private readonly IMapper _mapper;
        private readonly ICache _cache;

        public GetReportListQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, IMapper mapper, ICache cache)
        {
            _context = context;
            _currentUserService = currentUserService;
            _mapper = mapper;
            _cache = cache;
        }

        public async Task<ICollection<ReportGroupByCategoryContainer>> Handle(GetReportListQuery request, CancellationToken cancellationToken)
        {
            // Throws InvalidOperationException when the current user has no company, because
            // Nullable.Value requires a value.
            var companyId = _currentUserService.CompanyId!.Value;
            var userId = _currentUserService.UserId;
            // The Include calls load both access collections, which GetAccessibleReports reads for
            // every report.
            var allReports = await _context.Reports
                .Include(x => x.Accesses)
                .Include(x => x.AccessGroups)
                .Where(x => x.CompanyId == companyId)
                .ToListAsync(cancellationToken);
            // ToLookup keeps categories in order of first appearance, and reports with a null
            // Category form their own group.
            return GetAccessibleReports(companyId, userId, allReports)
                .Select(x => ReportBriefMapper.ToBrief(x))
                .ToLookup(x => x.Category)
                .Select(x => new ReportGroupByCategoryContainer()
                {
                    Category = x.Key,
                    Reports = x.ToList()
                })
                .ToList();
        }

        /// <summary>
        /// Yields reports in their loaded order, so filtering runs only when Handle enumerates the
        /// result.
        /// </summary>
        private IEnumerable<Domain.Report> GetAccessibleReports(Guid companyId, string userId, List<Domain.Report> reports)
        {
            var user = _cache.FindUser(userId);
            var userGroupIds = user.GetUserGroupIds(companyId).ToHashSet();
            var userRoleIds = user.GetUserRoleIds(companyId).ToHashSet();
            foreach (var report in reports)
            {
                var reportGroupsIds = report.AccessGroups.Select(x => x.GroupId).ToArray();
                var reportAccessRoleIds = report.Accesses.Select(x => x.RoleId);
                // The creator of a report, or a user whose name is exactly "admin", sees it
                // regardless of groups and roles.
                if (userId == report.CreatedBy || user.UserName == "admin")
                {
                    yield return report;
                }
                else if (reportGroupsIds.Length == 0 || reportGroupsIds.Intersect(userGroupIds).Any())
                {
                    // Passing the group test is not enough: the report must also share a role with
                    // the user. A report with no role accesses therefore reaches only its creator
                    // and admin, even when it has no groups.
                    if (reportAccessRoleIds.Intersect(userRoleIds).Any())
                    {
                        yield return report;
                    }
                }
            }

        }
    }
}
