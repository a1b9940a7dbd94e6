/*
 * Collects schedule pattern conflicts in a date range for several users of the caller's company.
 * It asks the schedule repository once per user and joins the answers into one list.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Repositories.Calendar;
using MediatR;

namespace Application.CaApplication.Calendar;

public class CheckPatternConflictQueryHandler(ICurrentUserService currentUserService, IScheduleRepository scheduleRepository)
    : IRequestHandler<CheckPatternConflictQuery, List<PatternPeriodConflictResponse>>
{
    public async Task<List<PatternPeriodConflictResponse>> Handle(CheckPatternConflictQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var conflicts = new List<PatternPeriodConflictResponse>();

        // Distinct stops a repeated user id from being queried and reported twice. The calls run
        // one after another, and the output keeps the order of first appearance.
        foreach (var userId in request.UserIds.Distinct())
            conflicts.AddRange(await scheduleRepository.GetPeriodPatternConflicts(request.StartDate, request.EndDate, userId, companyId));

        return conflicts;
    }
}
