/*
 * Exports HR component values for the current user's company through the public API, returning one
 * entry per user with their value records. The set of exportable components comes from the
 * company's export configurations that allow public API export. It includes top-level components
 * and their direct children. Values for those components are filtered by an optional user id and
 * an optional date window, flattened in one database query, then grouped and ordered in memory.
 * The only inputs besides the request are the injected database context and the current user's
 * company id.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using System.Net;

namespace Application.CaApplication.Public.Queries.ExportUserHrData
{
    public class PublicApiExportUserHrDataQueryHandler : IQueryHandler<PublicApiExportUserHrDataQuery, List<PublicUserHrDataGroupedBrief>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;

        public PublicApiExportUserHrDataQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
        {
            _context = context;
            _currentUserService = currentUserService;
        }

        public async Task<Result<List<PublicUserHrDataGroupedBrief>>> Handle(
            PublicApiExportUserHrDataQuery request,
            CancellationToken cancellationToken)
        {
            // The company comes from the caller's identity, not from the request, so a caller
            // without a company gets a BadRequest failure instead of an unscoped export.
            var companyId = _currentUserService.CompanyId;
            if (!companyId.HasValue)
                return Result.Failure(
                    "Company not found.",
                    HttpStatusCode.BadRequest);

            var configs = await _context.HrComponentModelExportConfigurations
                .Include(c => c.HrComponentModel)
                .Where(c => c.HrComponentModel.CompanyId == companyId.Value &&
                            c.AllowExportPublicApi)
                .ToListAsync(cancellationToken);

            // With no exportable configurations the allowed set would be empty, so an empty
            // success is returned without querying values.
            if (configs.Count == 0)
                return Result.Success(new List<PublicUserHrDataGroupedBrief>());

            var allowedComponentIds = new HashSet<int>();
            // Configurations without a parent are the roots. Because ParentId is matched against
            // these roots' component ids, only direct children of exported roots are added. For
            // example, roots 5 and 7 admit a child with ParentId 5, but not a child of that child,
            // and not a child of an unexported root 9.
            var parentComponentIds = configs
                .Where(c => c.ParentId == null)
                .Select(c => c.HrComponentModelId)
                .ToList();
            foreach (var id in parentComponentIds)
                allowedComponentIds.Add(id);

            foreach (var id in configs
                .Where(c => c.ParentId.HasValue && parentComponentIds.Contains(c.ParentId!.Value))
                .Select(c => c.HrComponentModelId)
                .ToList())
                allowedComponentIds.Add(id);

            var query = _context.HrComponentUserValue
                .Include(v => v.HrComponentUser)
                    .ThenInclude(u => u.HrComponentModel)
                .Include(v => v.HrComponentUser)
                    .ThenInclude(u => u.ApplicationUser)
                .Include(v => v.HrComponentDictionaryValue)
                .Where(v => allowedComponentIds.Contains(v.HrComponentUser.HrComponentModelId));

            // A null, empty or whitespace user id exports every user in the allowed components.
            if (!string.IsNullOrWhiteSpace(request.UserId))
                query = query.Where(v => v.HrComponentUser.ApplicationUserId == request.UserId);

            // Null start or end dates on a value are treated as open-ended, so this is an overlap
            // test. With a window of 10 to 20, a value running from 15 with no end is kept, and
            // one running from 5 to 8 is dropped. When only one bound is given, only that side is
            // checked.
            if (request.StartDate != null && request.EndDate != null)
            {
                query = query.Where(v =>
                    (v.EndDate == null || v.EndDate >= request.StartDate.Value) &&
                    (v.StartDate == null || v.StartDate <= request.EndDate.Value));
            }
            else if (request.StartDate != null)
            {
                query = query.Where(v =>
                    v.EndDate == null || v.EndDate >= request.StartDate.Value);
            }
            else if (request.EndDate != null)
            {
                query = query.Where(v =>
                    v.StartDate == null || v.StartDate <= request.EndDate.Value);
            }

            // When a dictionary value is linked, its text replaces the raw value, so the caller
            // gets the readable entry.
            var rawData = await query
                .Select(v => new
                {
                    UserId = v.HrComponentUser.ApplicationUserId,
                    UserFirstName = v.HrComponentUser.ApplicationUser.FirstName,
                    UserLastName = v.HrComponentUser.ApplicationUser.LastName,
                    ComponentId = v.HrComponentUser.HrComponentModelId,
                    ValueId = v.Id,
                    Value = v.HrComponentDictionaryValueId != null
                        ? v.HrComponentDictionaryValue!.Value
                        : v.Value,
                    v.StartDate,
                    v.EndDate,
                    v.DataIndex,
                    v.ValueIndex,
                    v.ParentId,
                    v.Guid
                })
                .ToListAsync(cancellationToken);

            // Users are grouped by id together with their names, and the display name is trimmed,
            // so a missing first name leaves just the last name. Records are ordered by Guid, then
            // start date, value index and data index. Users are then sorted by display name.
            var grouped = rawData
                .GroupBy(x => new { x.UserId, x.UserFirstName, x.UserLastName })
                .Select(userGroup => new PublicUserHrDataGroupedBrief
                {
                    UserId = userGroup.Key.UserId,
                    UserDisplayName = $"{userGroup.Key.UserFirstName} {userGroup.Key.UserLastName}".Trim(),
                    HrComponents = userGroup
                        .OrderBy(x => x.Guid)
                        .ThenBy(x => x.StartDate)
                        .ThenBy(x => x.ValueIndex)
                        .ThenBy(x => x.DataIndex)
                        .Select(x => new PublicHrDataRecord
                        {
                            ComponentId = x.ComponentId,
                            ValueId = x.ValueId,
                            Value = x.Value,
                            DataIndex = x.DataIndex,
                            ValueIndex = x.ValueIndex,
                            ParentId = x.ParentId,
                            StartDate = x.StartDate,
                            EndDate = x.EndDate,
                            Guid = x.Guid
                        })
                        .ToList()
                })
                .OrderBy(x => x.UserDisplayName)
                .ToList();

            return Result.Success(grouped);
        }
    }
}
