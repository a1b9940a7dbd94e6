/*
 * Exports one company's schedules per user. The handler resolves the company's users from the
 * cache, narrows them by employee foreign ids, loads their calendar days from the database within
 * an optional date range, and returns one response per user with one entry per date. Any failure
 * is logged as a warning and rethrown as a SepException.
 */
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http;
using Domain;
using Microsoft.AspNetCore.Identity;

namespace Application.CaApplication.PatternPeriods.Queries;

public class ExportUserSchedulesQuery : IRequest<List<ExportUserSchedulesResponse>>
{
    /// <summary>
    /// Must not be null, because Handle reads Count without a null check and the resulting
    /// exception is rethrown as a SepException.
    /// </summary>
    public List<int> EmployeeIds {get; set;}

    public string? CompanyId {get; set;}

    public DateTime? From { get; set; }

    public DateTime? To { get; set; }

}

public class ExportUserSchedulesQueryHandler : IRequestHandler<ExportUserSchedulesQuery, List<ExportUserSchedulesResponse>>
{
    private readonly ICache _cache;
    private readonly IAppDbContext _context;
    private readonly ILogger<ExportUserSchedulesQuery> _logger;

    public ExportUserSchedulesQueryHandler(
         ICache cache,
        IAppDbContext context,
         ILogger<ExportUserSchedulesQuery> logger)
    {
        _cache = cache;
        _context = context;
        _logger = logger;
    }

    public async Task<List<ExportUserSchedulesResponse>> Handle(ExportUserSchedulesQuery request, CancellationToken cancellationToken)
    {
        try
        {
            // CompanyId must be a valid GUID. A null or malformed value throws, which is logged
            // and rethrown below.
            var companyId = Guid.Parse(request.CompanyId!);
            var users = _cache.GetUsersByCompany(companyId, false);
            if (users.Count == 0)
            {
               // Thrown inside the try block, so the caller receives it as a SepException carrying
               // this message.
               throw new Exception("Users not found");
            }

            // An empty EmployeeIds exports every user of the company, and a non-empty one keeps
            // users whose foreign id for this company is in the list.
            if (request.EmployeeIds.Count > 0)
            {
                users = users.Where(x => x.ForeignIds.Any(f => f.CompanyId == companyId && request.EmployeeIds.Contains(f.ForeignId))).ToList();
            }

            var userIds = users.Select(x => x.Id);

            // From and To are inclusive bounds, and each one is applied only when it is set.
            var calendarDaysPreQuery = _context.CalendarDays.Where(x => userIds.Contains(x.UserId));
            if (request.From.HasValue)
            {
                calendarDaysPreQuery = calendarDaysPreQuery.Where(x => x.Day >= request.From);
            }

            if (request.To.HasValue)
            {
                calendarDaysPreQuery = calendarDaysPreQuery.Where(x => x.Day <= request.To);
            }

            var calendarDays = await calendarDaysPreQuery.ToListAsync(cancellationToken);

            var response = new List<ExportUserSchedulesResponse>();

            // Only users with at least one calendar day in the range get an entry, so filtered
            // users without days are absent from the response.
            foreach (var calendarDayGroup in calendarDays.GroupBy(x => x.UserId))
            {
                var user = _cache.FindUser(calendarDayGroup.Key);
                var foreignId = user.ForeignIds.FirstOrDefault(x => x.CompanyId == companyId)?.ForeignId;
                // Users with no foreign id for this company are left out of the export.
                if (foreignId is not null)
                {
                    // When a user has several calendar days on one date, the one with the highest
                    // SchedulePriority is kept, and a null priority ranks below any set value. For
                    // example, priorities null, 2 and 5 on one date keep the day with 5. Among
                    // equal priorities, the stable sort keeps the first one loaded.
                    var schedules = calendarDayGroup.GroupBy(x => x.Day)
                        .Select(group => group.OrderByDescending(x => x.SchedulePriority ?? int.MinValue).First())
                        .OrderBy(x => x.Day)
                        .Select(calendarDay => new ExportUserSchedulesSchedule(
                            calendarDay.ScheduleDayName,
                            calendarDay.Day.ToString("yyyy-MM-dd"),
                            calendarDay.ScheduleStart?.TimeOfDay,
                            calendarDay.ScheduleEnd?.TimeOfDay,
                            TimeSpan.FromTicks(calendarDay.ScheduleWorkHoursTicks),
                            calendarDay.IsDayOff()
                        ))
                        .ToList();

                    // The Value is taken from the nullable foreign id, which the check above has
                    // already ensured is set.
                    response.Add(new ExportUserSchedulesResponse(foreignId.Value, schedules));
                }
            }

            return response;
        }
        catch (Exception e)
        {
            _logger.LogWarning(e.Message);
            // Only the message text is passed on, so the caller does not receive the original
            // exception type or its stack trace.
            throw new SepException(e.Message);
        }
    }
}
