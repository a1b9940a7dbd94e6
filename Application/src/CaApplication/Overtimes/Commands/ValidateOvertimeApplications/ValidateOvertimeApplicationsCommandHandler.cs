/*
 * Re-checks accepted overtime applications of one company against each owner's scheduled and
 * recorded work time, then rejects or shortens them. The company's overtime configuration gives a
 * start-date floor and the one or two application types to check; without it nothing is changed.
 * For each application, the calendar day service gives the scheduled time and WorkTimes rows give
 * the recorded time. Each rejection or recalculation adds an acceptance history entry signed by
 * one looked-up user. Changes stay on the tracked entities until the unit of work saves them all
 * at the end.
 */
using Application.Abstractions;
using Application.Core.Solid.CalendarDayEntities;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Overtimes.Commands.ValidateOvertimeApplications;

public class ValidateOvertimeApplicationsCommandHandler : IRequestHandler<ValidateOvertimeApplicationsCommand>
{
    private IAppDbContext context;
    private ICalendarDayService calendarDayService;
    private IUnitOfWork unitOfWork;
    private ILogger<ValidateOvertimeApplicationsCommandHandler> logger;

    public ValidateOvertimeApplicationsCommandHandler(IAppDbContext context, ICalendarDayService calendarDayService, IUnitOfWork unitOfWork, ILogger<ValidateOvertimeApplicationsCommandHandler> logger)
    {
        this.context = context;
        this.calendarDayService = calendarDayService;
        this.unitOfWork = unitOfWork;
        this.logger = logger;
    }

    public async Task Handle(ValidateOvertimeApplicationsCommand request, CancellationToken cancellationToken)
    {
        var conf = await context.CompanyOvertimeConfigurations
            .Where(x => x.CompanyId == request.CompanyId)
            .Select(x => new { x.StartDate, x.HourCollectApplicationId, x.HolidayHourCollectApplicationId })
            .FirstOrDefaultAsync(cancellationToken);

        // Stops when there is no configuration, no start date, or neither application type, since
        // the later query filters on these ids.
        if (conf == null || conf.StartDate == null || (conf.HourCollectApplicationId == null && conf.HolidayHourCollectApplicationId == null))
        {
            logger.LogWarning("Overtime configuration not found for company {CompanyId}", request.CompanyId);
            return;
        }

        // The effective start is the later of the two dates: a request from 1 March with a
        // configured 15 March gives 15 March. The same value is passed to CompleteAsync.
        var startDate = request.StartFrom;
        if (request.StartFrom < conf.StartDate)
        {
            startDate = conf.StartDate.Value;
        }


        // Loads only applications already in the Zaakceptowany status that start on or after the
        // effective start and have one of the configured types.
        var uas = await context.UserApplications
            .Where(x => x.StartDate >= startDate && (x.Status == Domain.Enums.ApplicationStatus.Zaakceptowany))
            .Where(x => x.ApplicationId == conf.HourCollectApplicationId || (x.ApplicationId == conf.HolidayHourCollectApplicationId))
            .ToListAsync(cancellationToken);

        // FirstAsync throws if no user is named importer, so the handler then fails before
        // anything is saved. This user's Id signs every history entry added below.
        var user = await context.Users.FirstAsync(c => c.UserName == "importer", cancellationToken);
        
        foreach (var ua in uas)
        {
            // GetWorkTime gives the overtime span the application asks for; an application without
            // one is skipped unchanged.
            var workTimeDayFilter = ua.GetWorkTime();
            if (workTimeDayFilter == null)
            {
                logger.LogWarning("Overtime application {ApplicationId} has no work time", ua.Id);
                continue;
            }

            var calendarDay = await calendarDayService.Get(ua.StartDate, ua.OwnerId, request.CompanyId);
            // Zero scheduled ticks means the owner has no schedule that day, so the application is
            // rejected.
            if (calendarDay.ScheduleWorkHoursTicks == 0)
            {
                ua.Status = Domain.Enums.ApplicationStatus.Odrzucony;
                ua.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    Status = Domain.Enums.ApplicationStatus.Odrzucony,
                    UserId = user.Id,
                    Note = $"Wniosek odrzucony, brak harmonogramu"
                });
                logger.LogWarning("Overtime application {ApplicationId} rejected because of empty schedule", ua.Id);
                continue;
            }

            // Recorded intervals for the owner on the application's start day; rows missing a
            // start or an end are left out.
            var workTime = await context.WorkTimes
                .Where(x => x.CompanyId == request.CompanyId)
                .Where(x => x.UserId == ua.OwnerId)
                .Where(x => x.StartDate != null && x.EndDate != null)
                .Where(x => x.Day == ua.StartDate)
                .Select(x => new { StartDate = x.StartDate!.Value, EndDate = x.EndDate!.Value })
                .ToListAsync(cancellationToken);

            // Sums the intervals: 08:00–12:00 and 12:30–16:30 give 8 hours.
            var workTimeReality = TimeSpan.Zero;
            foreach (var item in workTime)
            {
                workTimeReality += item.EndDate - item.StartDate;
            }
            var scheduleWorkTime = TimeSpan.FromTicks(calendarDay.ScheduleWorkHoursTicks);
            // Recorded time already above the schedule leaves no room for the application, so it
            // is rejected.
            if (workTimeReality > scheduleWorkTime)
            {
                ua.Status = Domain.Enums.ApplicationStatus.Odrzucony;
                ua.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    Status = Domain.Enums.ApplicationStatus.Odrzucony,
                    UserId = user.Id,
                    Note = $"Wniosek odrzucony, zbyt dużo zarejestrowanych godzin"
                });
                logger.LogWarning("Overtime application {ApplicationId} rejected because of too much work", ua.Id);
                continue;
            }

            // Requested plus recorded time; when this fits within the schedule, the application
            // stays as it is.
            var summaryWorkHours = workTimeDayFilter.Value + workTimeReality;

            if (summaryWorkHours <= scheduleWorkTime)
            {
                continue;
            }

            // The excess is cut from the end: with an 8 h schedule, 7 h recorded and 2 h
            // requested, the sum is 9 h, so EndTime moves back 1 h.
            var timeToDecrease = summaryWorkHours - scheduleWorkTime;
            ua.EndTime = ua.EndTime - timeToDecrease;

            // A cut that removes the whole span rejects the application.
            if (ua.EndTime <= ua.StartTime)
            {
                ua.Status = Domain.Enums.ApplicationStatus.Odrzucony;
                ua.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    Status = Domain.Enums.ApplicationStatus.Odrzucony,
                    UserId = user.Id,
                    Note = $"Wniosek odrzucony, zbyt dużo zarejestrowanych godzin"
                });
                logger.LogWarning("Overtime application {ApplicationId} rejected because of too much work", ua.Id);
                continue;
            }


            // The status stays Zaakceptowany; the history records the amount removed.
            ua.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory
            {
                DateTime = DateTime.Now,
                Status = Domain.Enums.ApplicationStatus.Zaakceptowany,
                UserId = user.Id,
                Note = $"Wniosek przekalkulowany. Zmniejszono godziny na: {timeToDecrease.ToShortTime()}"
            });

            logger.LogInformation("Overtime application {ApplicationId} recalculated. Decreased {TimeToDecrease}", ua.Id, timeToDecrease.ToShortTime());
        }

        // Saves every change from the loop in one call, together with the effective start date and
        // the UserApplication cache type.
        await unitOfWork.CompleteAsync(startDate, Application.Abstractions.CacheType.UserApplication);
    }
}
