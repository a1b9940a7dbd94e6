/*
 * Generates and rejects validator requests from recorded work times. For each company
 * configuration with the validator switch on and a validator application id, completed work times
 * are grouped by user and day. A group is skipped when the destination check filters the user out,
 * when the user already has an active delegation-type request that day, or when the calendar day
 * has no scheduled start or end. Worked time plus time taken by conflicting requests is compared
 * with the scheduled hours adjusted for breaks. Above that target, existing validator requests for
 * the day are rejected; below it, the shortfall becomes new requests in the gaps between covered
 * ranges, saved once at the end.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task WorkTimeValidator(DateTime? startFrom)
    {
        // Only configurations with a non-null validator application id pass this filter, which is
        // what lets the loop below read the id with the null-forgiving Value.
        var destinations = await _context.WorkTimeConfigurations
            .Where(x => x.WorkTimeValidatorApplicationSwitch && x.WorkTimeValidatorApplicationId != null)
            .Select(c => new
            {
                c.WorkTimeValidatorApplicationId,
                c.WorkTimeValidatorGenerateImmediatelySwitch,
                CompanyId = c.CompanyId,
                WorkTimeValidatorDestination = new WorkTimeValidatorDestinationDto
                {
                    RoleIds = c.ValidatorApplicationRoles
                        .Select(x => x.RoleId)
                        .ToList(),
                    GroupIds = c.ValidatorApplicationGroups
                        .Select(x => x.GroupId)
                        .ToList()
                }
            })
            .ToListAsync();
        
        // Captured before any processing and passed to CompleteAsync at the end, so the completion
        // time is the moment the run started.
        var today = DateTime.Now;
        
        // With an offset of 3, a missing startFrom becomes midnight three days before today.
        startFrom ??= DateTime.Today.AddDays(_backgroundTaskOptions.WorkTimeValidatorApplicationOffsetDays * -1);
        // Unless the configuration's generate-immediately switch is on, work times are taken only
        // up to yesterday, which leaves today's unfinished day out.
        var yesterday = DateTime.Today.AddDays(-1);
        
        bool hasDataChanges = false;
        List<UserApplication> applicationRequests = [];

        foreach (var configuration in destinations)
        {
            int validatorApplicationId = configuration.WorkTimeValidatorApplicationId!.Value;

            var allApplicationsForDefinitionDelegationsWithDefinedValidator = await _context.Applications
                .Where(c => c.Category.CompanyId == configuration.CompanyId)
                .Where(c => c.UseDelegations)
                .Select(c => c.Id)
                .ToListAsync();

            // The validator application itself is counted as conflicting, so validator requests
            // created on an earlier run add their time to the day's total.
            var conflictedDefinitionIds = await _context.Applications
                .Where(c => c.Category.CompanyId == configuration.CompanyId)
                .Where(c => c.WorkTimeConflict || c.Id == validatorApplicationId)
                .Select(c => c.Id)
                .ToListAsync();
            
            var workTimes = await _context.WorkTimes
                .Where(c => c.CompanyId == configuration.CompanyId)
                .Where(c => c.StartDate != null && c.EndDate != null)
                .Where(c => c.Day >= startFrom)
                .Where(c => configuration.WorkTimeValidatorGenerateImmediatelySwitch || c.Day <= yesterday)
                .Select(c => new WorkTime
                {
                    Id = c.Id,
                    UserId = c.UserId,
                    StartDate = c.StartDate,
                    EndDate = c.EndDate,
                    Day = c.Day
                })
                .AsNoTracking()
                .ToListAsync();

            // Anonymous-type keys compare by value, so each group holds all work times of one user
            // on one day.
            var workTimeDictionary = workTimes
                .ToLookup(x => new { x.Day, x.UserId });

            foreach (var workTimeGroup in workTimeDictionary)
            {
                var workTimeDayGroup = workTimeGroup.ToList();
                string userId = workTimeGroup.Key.UserId;
                DateTime day = workTimeGroup.Key.Day;

                bool accessForGenerateApplication = false;

                var applicationDestination = configuration.WorkTimeValidatorDestination;

                // A user for whom HasAccess returns false, given their role ids for this company
                // and their group ids, is skipped.
                if (applicationDestination is { } destination && destination.ConfigurationEnabled())
                {
                    var user = _cache.FindUser(userId);
                    accessForGenerateApplication =
                        !destination.HasAccess(user.GetUserRoleIds(configuration.CompanyId), user.GetGroupIds());
                }
                
                if (accessForGenerateApplication)
                    continue;
                
                // A non-rejected, non-cancelled request on this day that is either linked to a
                // delegation or defined by an application using delegations suppresses all
                // processing for the day.
                bool userHasActiveUserApplication = await _context.UserApplications
                    .Where(c =>
                        c.CompanyId == configuration.CompanyId &&
                        c.OwnerId == userId &&
                        c.StartDate == day &&
                        (c.DelegationId != null || allApplicationsForDefinitionDelegationsWithDefinedValidator.Contains(c.ApplicationId)) &&
                        c.Status != ApplicationStatus.Odrzucony &&
                        c.Status != ApplicationStatus.Anulowany)
                    .AnyAsync();

                if (userHasActiveUserApplication)
                {
                    continue;
                }
                
                // Without both a scheduled start and end there is no reference point for placing
                // requests, so the day is skipped.
                CalendarDay? calendarDay = await _calendarDayService.Get(day, userId, configuration.CompanyId);
                
                if (calendarDay is null
                    or {ScheduleStart: null}
                    or {ScheduleEnd: null})
                {
                    continue;
                }

                TimeSpan workTimeTotal = TimeSpan.Zero;

                foreach (var workTime in workTimeDayGroup)
                {
                    DateTime endDate = workTime.EndDate!.Value;
                    DateTime startDate = workTime.StartDate!.Value;

                    // An end at or before the start is read as ending on the next day: 22:00 to
                    // 06:00 counts as 8 hours, and equal times count as 24 hours.
                    if (endDate <= startDate)
                    {
                        //exit at next day
                        endDate = endDate.Add(TimeSpan.FromHours(24));
                    }
                    
                    var withTime = endDate - startDate;

                    workTimeTotal += withTime;
                }
                
                // Unlike the delegation check above, this compares only the date part of
                // StartDate, so requests whose start carries a time of day also match.
                var userApplicationsRequests = await _context.UserApplications
                    .Where(x =>
                        x.Status != ApplicationStatus.Odrzucony &&
                        x.Status != ApplicationStatus.Anulowany &&
                        x.OwnerId == userId &&
                        x.StartDate.Date == day &&
                        conflictedDefinitionIds.Contains(x.ApplicationId))
                    .Select(x => new UserApplication
                    {
                        StartTime = x.StartTime,
                        EndTime = x.EndTime,
                        DecreaseTimeBalance = x.DecreaseTimeBalance,
                        DecreaseTimeBalanceLimit = x.DecreaseTimeBalanceLimit
                    })
                    .AsNoTracking()
                    .ToListAsync();

                foreach (var applicationDelegationToCheck in userApplicationsRequests)
                {
                    TimeSpan applicationWorkTime;
                    
                    if (applicationDelegationToCheck is { StartTime: not null, EndTime: not null })
                    {
                       // Timed requests count what GetWorkTime(false) returns, or nothing when it
                       // returns null.
                       applicationWorkTime = applicationDelegationToCheck.GetWorkTime(false) ?? TimeSpan.Zero;
                    }
                    else
                    {
                        // A request without start and end times counts as a full scheduled working
                        // day.
                        applicationWorkTime = TimeSpan.FromTicks(calendarDay.ScheduleWorkHoursTicks);
                    }
                    
                    workTimeTotal += applicationWorkTime;
                }

                // Example with 8h scheduled work, a 30 min break of which 15 min is working time:
                // overlapping a break raises the target to 8h15m; otherwise, when GetOverlapHours
                // is positive or HasScheduledBreakGap holds, it drops to 7h45m.
                long storeTotalTimeCompensate = calendarDay.ScheduleWorkHoursTicks;
                
                TimeSpan overlapTime = calendarDay.GetOverlapHours(workTimeDayGroup);
                
                bool isOverlapWithWorkBreaks = calendarDay.IsWorkBreakOverlap(workTimeDayGroup);

                if (isOverlapWithWorkBreaks)
                {
                    storeTotalTimeCompensate += calendarDay.ScheduleBreakTotalHoursTicks -
                                                calendarDay.ScheduleBreakWorkHoursTicks;
                }
                else if (overlapTime > TimeSpan.Zero ||
                         calendarDay.HasScheduledBreakGap(workTimeDayGroup))
                {
                    // we cut profit from work time balance
                    storeTotalTimeCompensate -=
                        calendarDay
                            .ScheduleBreakWorkHoursTicks;
                }
                
                TimeSpan timeToCompenseInThePerceptionOfTheWorkTimeInTheSchedule =
                    TimeSpan.FromTicks(storeTotalTimeCompensate);

                TimeSpan totalDurationToCompense = timeToCompenseInThePerceptionOfTheWorkTimeInTheSchedule -
                                                   workTimeTotal;

                if (isOverlapWithWorkBreaks)
                {
                    // we add a true break with overlap in the schedule
                    TimeSpan startTimeOds = TimeSpan.FromTicks(calendarDay.ScheduleBreakTotalHoursTicks);
                    // Continuing the example, with GetOverlapHours returning 10 min the shortfall
                    // shrinks by a further 20 min.
                    totalDurationToCompense -= startTimeOds - overlapTime;
                }
                
                // This test uses the adjusted target, not the shortfall, so the break correction
                // above does not change whether requests are rejected.
                if (workTimeTotal > timeToCompenseInThePerceptionOfTheWorkTimeInTheSchedule)
                {
                    // Unlike the projections above, this loads whole entities without
                    // AsNoTracking, and hasDataChanges makes the final SaveChangesAsync run.
                    var delegationsDaysToCheck = await _context.UserApplications
                        .Where(x =>
                            x.CompanyId == configuration.CompanyId &&
                            x.OwnerId == userId &&
                            x.StartDate == day &&
                            x.ApplicationId == validatorApplicationId)
                        .ToListAsync();

                    foreach (var delegationApproveToCheck in delegationsDaysToCheck)
                    {
                        delegationApproveToCheck.Reject();
                        hasDataChanges = true;
                    }
                    
                    continue;
                }
                
                // Sorting by start lets the one-pass scan below follow chained ranges, because
                // each range is reached only after any earlier one that could move the date into
                // it.
                var applicationDateRanges = workTimeDayGroup
                    .Select(x => new
                    {
                        StartDate = x.StartDate, 
                        EndDate = x.EndDate
                    })
                    .Concat(userApplicationsRequests
                        .Where(x => x.StartTime != null && x.EndTime != null)
                        .Select(x => new
                        {
                            StartDate = x.StartTime, 
                            EndDate = x.EndTime
                        }))
                    .OrderBy(x => x.StartDate)
                    .ToList();

                // Inside a range already covered by a work time or a timed request, the next free
                // moment is the end of that range (of the last one, where ranges chain); elsewhere
                // it is the moment itself.
                DateTime CalculateStartDateFromPreviouslyCompensatedDate(DateTime date)
                {
                    foreach (var range in applicationDateRanges)
                    {
                        if (range.StartDate <= date && date < range.EndDate)
                            date = range.EndDate.Value;
                    }

                    return date;
                }
                
                // If the schedule starts inside a covered range, the first request starts where
                // that range ends.
                DateTime startFromScheduleStart = CalculateStartDateFromPreviouslyCompensatedDate(calendarDay.ScheduleStart.Value);
                
                DateTime referenceDateTime = startFromScheduleStart;
                
                // The shortfall is consumed one minute at a time; each step either extends the
                // current request or closes it at a covered range.
                while (totalDurationToCompense > TimeSpan.Zero)
                {
                    referenceDateTime = referenceDateTime.AddMinutes(1);
                    totalDurationToCompense = totalDurationToCompense.Add(TimeSpan.FromMinutes(-1));
                    
                    // The query has no day filter and runs on every minute; when any accepted
                    // delegation of this user has a trip with both dates set, every remaining
                    // minute is consumed here and no request is created.
                    var additionalUserDelegationDaysToCheck = await _context.Delegations
                        .Include(x => x.DelegationTrips)
                        .Where(x =>
                            x.CompanyId == configuration.CompanyId &&
                            x.UserApplication.OwnerId == userId &&
                            x.UserApplication.Status == ApplicationStatus.Zaakceptowany)
                        .ToListAsync();

                    if (additionalUserDelegationDaysToCheck?.SelectMany(x => x.DelegationTrips)?
                        .Any(x => x.DateStart != default && x.DateEnd != default) is true)
                    {
                        // if a delegation is found for a given date, we do not generate a validation application request
                        continue;
                    }
                    
                    DateTime endTime = CalculateStartDateFromPreviouslyCompensatedDate(referenceDateTime);
                    // A request is closed when the next minute falls into a covered range or the
                    // shortfall is used up. Example: schedule from 8:00, work 9:00 to 15:00, 2h
                    // short: at 9:00 a request 8:00 to 9:00 is made and both markers jump to
                    // 15:00; the last hour becomes 15:00 to 16:00.
                    if (endTime != referenceDateTime || totalDurationToCompense == TimeSpan.Zero)
                    {
                        var newApplication = await _userApplicationRepository.Create(
                            companyId: configuration.CompanyId,
                            ownerId: userId,
                            definitionId: validatorApplicationId,
                            startDate: day,
                            endDate: day,
                            startTime: startFromScheduleStart, 
                            endTime: referenceDateTime);

                         // Only requests returned by Create are collected and linked to the
                         // group's first work time; a null result is dropped.
                         if (newApplication is not null)
                         {
                             newApplication.WorkTimeId = workTimeDayGroup.First().Id;
                             applicationRequests.Add(newApplication);
                         }
                         
                        // Both markers move past the covered range, so the next request starts at
                        // the first free minute after it.
                        startFromScheduleStart = endTime;
                        referenceDateTime = endTime;
                    }
                }
            }
        }
        
        // Requests from all configurations and days are added in one call, just before the single
        // save.
        if (applicationRequests.Count > 0)
        {
            _context.UserApplications.AddRange(applicationRequests);
            hasDataChanges = true;
        }
        
        // Runs when a request was rejected or new requests were added; otherwise nothing is saved
        // and the unit of work is not completed.
        if (hasDataChanges)
        {
            await _context.SaveChangesAsync();
            
            await _unitOfWork.CompleteAsync(today, 
                CacheType.UserApplicationTimelineValidator);
        }
    }
}
