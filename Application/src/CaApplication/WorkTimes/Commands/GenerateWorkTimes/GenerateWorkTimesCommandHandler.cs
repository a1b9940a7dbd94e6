/*
 * Fills in missing work-time entries for one user over a date range, using that user's calendar
 * schedule. Calendar days, existing work times and conflicting non-rejected applications are
 * fetched at the same time through the mediator. Days that already have a work time or fall inside
 * an application are skipped. Each remaining scheduled day up to today becomes a
 * CreateWorkTimeCommand that is sent back through the mediator.
 */
using FluentValidation;
using Application.Abstractions;
using Application.Core.Exceptions;
using Application.CaApplication.CalendarDays.Queries.GetCalendarDays;
using Application.CaApplication.UserApplications.Queries.GetUserApplications;
using Application.CaApplication.WorkTimes.Commands.CreateWorkTime;
using Application.CaApplication.WorkTimes.Queries.GetWorkTimes;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimes.Commands.GenerateWorkTimes;

public class GenerateWorkTimesCommandHandler : IRequestHandler<GenerateWorkTimesCommand>
{
    private readonly ISender _mediator;
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GenerateWorkTimesCommandHandler(ISender mediator, IAppDbContext context, ICurrentUserService currentUserService)
    {
        _mediator = mediator;
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task Handle(GenerateWorkTimesCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId;
        if (!companyId.HasValue)
        {
            throw new SepException("CompanyId cannot be null.");
        }

        var calendarDaysTask = _mediator.Send(new GetCalendarDaysQuery
        {
            FilterUserId = request.UserId,
            FilterStartDate = request.StartDate,
            FilterEndDate = request.EndDate
        }, cancellationToken);
        var workTimesTask = _mediator.Send(new GetWorkTimesQuery
        {
            FilterUserId = request.UserId,
            FilterStartDate = request.StartDate,
            FilterEndDate = request.EndDate
        }, cancellationToken);
        var userApplicationTask = _mediator.Send(new GetUserApplicationsQuery
        {
            FilterUserId = request.UserId,
            FilterStartDate = request.StartDate,
            FilterEndDate = request.EndDate,
            FilterWorkTimeConflict = true,
            FilterIgnoreRejected = true
        }, cancellationToken);

        // The three queries were started without awaiting, so they run together. The Result reads
        // below happen only after WhenAll completes, so they do not block.
        await Task.WhenAll(calendarDaysTask, workTimesTask, userApplicationTask);

        var calendarDays = calendarDaysTask.Result;
        // If the range has no calendar days there is nothing to generate, so the method returns
        // before it queries the company.
        if (calendarDays.Count == 0) return;

        var workTimes = workTimesTask.Result;
        var userApplications = userApplicationTask.Result;

        var company = await _context.Companies
                          .Select(x => new { x.Id, x.DefaultWorkTimeType })
                          .FirstOrDefaultAsync(x => x.Id == companyId, cancellationToken);

        // Each application expands to every date from its start date up to and including its end.
        // For example, a start on day 3 and an end at midnight of day 5 give (5-3)+1 = 3 dates:
        // days 3, 4 and 5.
        var usedHolidayDates = userApplications
            .SelectMany(a => Enumerable.Range(0, (a.EndDate - a.StartDate).Days + 1).Select(i => a.StartDate.Date.AddDays(i)))
            .ToList();

        // Only days up to today that have both schedule bounds, no existing work time and no
        // covering application are generated. Each uses the company's default time type, or
        // WorkTimeType.Default when the company or its default is missing, and carries no
        // coordinates and no BusinessExit flag.
        var commands = calendarDays
            .Where(cd => cd.Day.Date <= DateTime.Today
                && cd.ScheduleStart.HasValue
                && cd.ScheduleEnd.HasValue
                && !workTimes.Any(wt => wt.Day.Date == cd.Day.Date)
                && !usedHolidayDates.Contains(cd.Day.Date))
            .Select(cd => new CreateWorkTimeCommand
            {
                Day = cd.Day,
                UserId = request.UserId,
                StartDate = cd.ScheduleStart!.Value,
                EndDate = cd.ScheduleEnd!.Value,
                TimeType = company?.DefaultWorkTimeType ?? WorkTimeType.Default,
                Origin = Domain.WorkTimes.WorkTimeOrigin.System
            })
            .ToList();

        // Commands are sent one at a time and each handler saves on its own, so a failure partway
        // through leaves the earlier days already created.
        foreach (var createWorkTimeCommand in commands)
        {
            await _mediator.Send(createWorkTimeCommand, cancellationToken);
        }
    }
}
