/*
 * Lists the calendar days of the caller's company as brief items, optionally narrowed to one user
 * and to a range of days. The handler builds one IQueryable step by step. The company filter is
 * always applied first, and each non-empty filter adds another Where. The projection and
 * ToListAsync then send a single query to the database, so only the five projected columns are
 * read.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDays;

/// <summary>
/// Dates are strings in a format accepted by ToDateTime; empty or null filters are skipped.
/// </summary>
public class GetCalendarDaysQuery : IRequest<ICollection<CalendarDayItemBrief>>
{
    public string? FilterStartDate { get; set; }

    public string? FilterEndDate { get; set; }

    public string? FilterUserId { get; set; }
}

public class GetCalendarDaysQueryHandler : IRequestHandler<GetCalendarDaysQuery, ICollection<CalendarDayItemBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetCalendarDaysQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<ICollection<CalendarDayItemBrief>> Handle(GetCalendarDaysQuery request, CancellationToken cancellationToken)
    {
        // The company is resolved before any query is built, so a caller without a company fails
        // with SepException and never reaches the database.
        var companyId = _currentUserService.CompanyId ?? throw new SepException("CompanyId cannot be null.");

        // Every later filter is added on top of this company filter, so no filter combination can
        // return another company's days.
        var query = _context.CalendarDays.AsQueryable().Where(x => x.CompanyId == companyId);

        if (!string.IsNullOrEmpty(request.FilterUserId))
        {
            // The user id must match exactly; an empty string counts as no filter, because of
            // IsNullOrEmpty above.
            query = query.Where(x => x.UserId == request.FilterUserId);
        }

        if (!string.IsNullOrEmpty(request.FilterStartDate))
        {
            var startDate = request.FilterStartDate.ToDateTime();
            // The bounds are parsed once, outside the expression, so EF Core sends them as
            // parameters rather than translating ToDateTime.
            query = query.Where(x => x.Day >= startDate);
        }

        if (!string.IsNullOrEmpty(request.FilterEndDate))
        {
            var endDate = request.FilterEndDate.ToDateTime();
            query = query.Where(x => x.Day <= endDate);
        }

        // There is no OrderBy, so rows come back in whatever order the database returns them.
        return await query
            .Select(x => new CalendarDayItemBrief
            {
                Id = x.Id,
                UserId = x.UserId,
                Day = x.Day,
                ScheduleStart = x.ScheduleStart,
                ScheduleEnd = x.ScheduleEnd
            })
            .ToListAsync(cancellationToken);
    }
}
