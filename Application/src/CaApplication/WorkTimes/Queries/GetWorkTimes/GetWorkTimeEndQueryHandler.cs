/*
 * Reports, for each day from the start date to the end date inclusive, one user's schedule, the
 * application starting that day, the recorded work times and the scheduled time still left to
 * cover. Applications are fetched once for the whole range through the mediator. Each day then
 * combines the calendar day from the calendar service with work times from the repository. Days
 * without a schedule, and days whose application lacks a start or end time, get zero remaining
 * time. Otherwise worked time is subtracted from the scheduled hours, and for timed applications
 * the application's length is subtracted too.
 */
using Application.CaApplication.UserApplications.Queries.GetUserApplications;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Domain.Helpers;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimes;

public class GetWorkTimeEndQueryHandler : IRequestHandler<GetWorkTimeEndQuery, ICollection<WorkTimeEndBrief>>
{
    private readonly ISender _mediator;
    private readonly ICalendarDayService _calendarDayService;
    private readonly IWorkTimeRepository _workTimeRepository;

    public GetWorkTimeEndQueryHandler(ISender mediator, IWorkTimeRepository workTimeRepository, IServiceScopeFactory serviceScopeFactory)
    {
        _mediator = mediator;
        // The calendar day service comes from a scope created here rather than from the request's
        // own provider.
        _calendarDayService = serviceScopeFactory.CreateScope().ServiceProvider.GetRequiredService<ICalendarDayService>();
        _workTimeRepository = workTimeRepository;
    }

    public async Task<ICollection<WorkTimeEndBrief>> Handle(GetWorkTimeEndQuery request, CancellationToken cancellationToken)
    {
        var workTimeConflictDays = new List<WorkTimeEndBrief>();

        // A reversed range yields an empty list instead of an error.
        if (request.StartDate > request.EndDate)
        {
            return workTimeConflictDays;
        }

        // Only applications that conflict with work time and are not rejected are loaded, with the
        // range passed as yyyy-MM-dd strings.
        var applications = await _mediator.Send(new GetUserApplicationsQuery
        {
            FilterStartDate = request.StartDate.ToString("yyyy-MM-dd"),
            FilterEndDate = request.EndDate.ToString("yyyy-MM-dd"),
            CompanyId = request.CompanyId,
            FilterUserId = request.UserId,
            FilterWorkTimeConflict = true,
            FilterIgnoreRejected = true
        }, cancellationToken);

        for (var currentDate = request.StartDate; currentDate <= request.EndDate; currentDate = currentDate.AddDays(1))
        {
            var calendarDay = await _calendarDayService.Get(currentDate, request.UserId, request.CompanyId);
            // For today the repository receives the current moment rather than the loop date.
            var workTimes = _workTimeRepository.GetWorkTimes(currentDate == DateTime.Today ? DateTime.Now : currentDate, request.UserId, request.CompanyId);
            workTimes ??= [];
            // Only an application whose start date equals this day is matched, and only the first
            // one found.
            var application = applications.FirstOrDefault(x => x.StartDate == currentDate.Date);

            // Brak grafiku
            if (calendarDay == null)
            {
                if (application != null && application.StartTime != null && application.EndTime != null)
                {
                    workTimeConflictDays.Add(new WorkTimeEndBrief(currentDate.Date, null, application, workTimes!, TimeSpan.Zero));
                    continue;
                }

                if (application != null)
                {
                    workTimeConflictDays.Add(new WorkTimeEndBrief(currentDate, null, application, workTimes!, TimeSpan.Zero));
                }
                else
                {
                    workTimeConflictDays.Add(new WorkTimeEndBrief(currentDate, null, null, workTimes!, TimeSpan.Zero));
                }

                continue;
            }

            var workTime = calendarDay.ScheduleWorkHoursTicks.TicksToTimeSpan();

            // Grafik
            if (application != null && application.StartTime != null && application.EndTime != null)
            {
                if (!calendarDay.IsDayOff() && application.EndTime != null && application.StartTime != null)
                {
                    // Example: 8h scheduled, an application from 10:00 to 12:00 and 5h worked give
                    // 8 - 2 - 5 = 1h left; with 7h worked the -1h result is clamped to zero.
                    var dayOffLength = application.EndTime - application.StartTime;
                    if (dayOffLength != null)
                        workTime -= dayOffLength.Value;
                    workTime -= workTimes.CalculateWorkTime();
                    if (workTime < TimeSpan.Zero)
                        workTime = TimeSpan.Zero;
                }

                workTimeConflictDays.Add(new WorkTimeEndBrief(currentDate.Date, calendarDay, application, workTimes, workTime));
                continue;
            }

            if (application != null)
            {
                workTimeConflictDays.Add(new WorkTimeEndBrief(currentDate, calendarDay, application, workTimes!, TimeSpan.Zero));
                continue;
            }

            // Without an application the remainder is not clamped, so 9h worked on an 8h schedule
            // gives -1h; on a day off the full scheduled time is kept.
            if (!calendarDay.IsDayOff())
            {
                workTime -= workTimes!.CalculateWorkTime();
            }

            workTimeConflictDays.Add(new WorkTimeEndBrief(currentDate, calendarDay, null, workTimes, workTime));
        }

        return workTimeConflictDays;
    }
}
