/*
 * Returns the distinct, non-blank news titles of the current user's company, sorted without regard
 * to case and optionally limited to a date range. The company filter and date bounds form one EF
 * Core query that fetches only titles. The titles are then cleaned in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport
{
    public sealed class GetNewsEngagementTitlesQueryHandler :
        IQueryHandler<GetNewsEngagementTitlesQuery, List<string>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;

        public GetNewsEngagementTitlesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
        {
            _context = context;
            _currentUserService = currentUserService;
        }

        public async Task<Result<List<string>>> Handle(GetNewsEngagementTitlesQuery request, CancellationToken cancellationToken)
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();

            // The query is read-only, so AsNoTracking keeps the context from tracking the rows.
            var newsQuery = _context.News
                .AsNoTracking()
                .Where(x => x.CompanyId == companyId);

            var startDate = request.StartDate?.ToDateTime();
            var endDate = request.EndDate?.ToDateTime();

            // This check runs only when both bounds are given. An inverted range throws instead of
            // returning a failure Result.
            if (startDate.HasValue && endDate.HasValue && startDate > endDate)
            {
                throw new ArgumentException("startDate cannot be higher then endDate");
            }

            if (startDate.HasValue)
            {
                // A news item's effective date is PublishedAt when set, otherwise CreatedAt. Both
                // bounds are inclusive, so an unpublished item created at 10:00 passes a 10:00
                // start.
                newsQuery = newsQuery.Where(x => (x.PublishedAt.HasValue ? x.PublishedAt.Value : x.CreatedAt) >= startDate.Value);
            }

            if (endDate.HasValue)
            {
                newsQuery = newsQuery.Where(x => (x.PublishedAt.HasValue ? x.PublishedAt.Value : x.CreatedAt) <= endDate.Value);
            }

            var titles = await newsQuery
                .Select(x => x.Title)
                .ToListAsync(cancellationToken);

            // Distinct compares case-sensitively while the ordering ignores case, so "News" and
            // "news" both stay and end up next to each other.
            var normalizedTitles = titles
                .Where(title => !string.IsNullOrWhiteSpace(title))
                .Distinct()
                .OrderBy(title => title, StringComparer.OrdinalIgnoreCase)
                .ToList();

            return Result.Success(normalizedTitles);
        }
    }
}
