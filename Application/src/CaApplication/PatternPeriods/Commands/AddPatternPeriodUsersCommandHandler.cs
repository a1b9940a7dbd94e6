/*
 * Every check (pattern, users, dates) runs before any write, so a rejected request adds nothing.
 * One assignment row is added per distinct user, all rows are saved in a single SaveChanges call,
 * and schedules are recalculated only after that save. Each row's ERP status depends on both the
 * pattern and the user having an ERP id.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Commands;

/// <summary>
/// Assigns one pattern of the caller's company to the given users from StartDate, until EndDate or
/// without end when EndDate is zero, starting the cycle on FirstPatterDay, then recalculates their
/// calendar days over the assigned range (a year ahead when it has no end).
/// </summary>
public sealed class AddPatternPeriodUsersCommandHandler : ICommandHandler<AddPatternPeriodUsersCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICache _cache;
    private readonly ICalendarDayService _calendarDayService;
    private readonly IScheduleRepository _scheduleRepository;

    public AddPatternPeriodUsersCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache cache,
        ICalendarDayService calendarDayService, IScheduleRepository scheduleRepository)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cache = cache;
        _calendarDayService = calendarDayService;
        _scheduleRepository = scheduleRepository;
    }

    public async Task<Result> Handle(AddPatternPeriodUsersCommand request, CancellationToken cancellationToken)
    {
        var model = request.Model;
        var (companyId, currentUserId) = _currentUserService.GetCompanyAndUserIdOrThrow();

        var pattern = await _context.PatternPeriods
            .FirstOrDefaultAsync(x => x.Id == model.PatternId && x.CompanyId == companyId, cancellationToken);
        // A pattern of another company is reported as not found, the same as one that does not
        // exist.
        if (pattern is null)
            return Result.Failure("Pattern not found", HttpStatusCode.NotFound);

        // Blank ids are dropped and duplicates removed, so ["a", "a", " "] becomes ["a"]; a list
        // of only blanks fails.
        var userIds = model.UserIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();
        if (userIds.Count == 0)
            return Result.Failure("No users given", HttpStatusCode.BadRequest);

        // Both dates are cut to midnight, so times of day never affect the comparison.
        var startDate = model.StartDate.ToDateTime().Date;
        DateTime? endDate = model.EndDate.Value > 0 ? model.EndDate.ToDateTime().Date : null;
        // With an open end endDate is null, the comparison is false, and the request passes.
        if (endDate < startDate)
            return Result.Failure("End date is before start date", HttpStatusCode.BadRequest);

        foreach (var userId in userIds)
        {
            // A user missing from the cache counts as having no ERP id.
            var userHasErpId = _cache.FindUser(userId)?.GetErpId(companyId) != null;
            _context.PatternPeriodApplicationUser.Add(new PatternPeriodApplicationUser(currentUserId)
            {
                PatternPeriodId = pattern.Id,
                UserId = userId,
                StartDate = startDate,
                EndDate = endDate,
                Offset = model.FirstPatterDay,
                Priority = model.Priority,
                ErpStatus = pattern.ErpId.HasValue && userHasErpId ? ErpStatus.OczekiwanieNaWysylke : ErpStatus.Brak
            });
        }

        await _context.SaveChangesAsync(cancellationToken);

        // An open-ended assignment is recalculated only for one year after its start.
        await _calendarDayService.UpdateSchedules(_scheduleRepository, _cache, userIds, startDate,
            endDate ?? startDate.AddYears(1), companyId);

        return Result.Success();
    }
}
