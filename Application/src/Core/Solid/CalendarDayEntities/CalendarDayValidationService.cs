/*
 * Checks one scheduled calendar day against working-time rules and collects localized messages in
 * a DayValidation. The static Validate finds the day and its neighbours in the given collection by
 * exact date. The work scheme supplies the limits and the per-alert switches, and the filters
 * narrow which checks run. The daily limit and the two rest checks can run on any day. The weekly
 * rest and days-off checks, and the weekly hours check, run only on the weekday just before the
 * one the scheme period starts on. The instance holds only the year's holidays, which Validate
 * does not read.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Models;
using Application.Core.Models.Enums;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Common;
using Domain.Helpers;

namespace Application.Core.Solid.CalendarDayEntities;

public class CalendarDayValidationService
{
    /// <summary>
    /// Rest thresholds in hours, plus the minimum count of free days in the weekly window.
    /// </summary>
    public const byte MinDailyRestHours = 11;
    public const byte MinWeeklyRestHours = 35;
    public const byte NumberOfObligatoryDaysOff = 2;

    /// <summary>
    /// Filled from Domain.Common.Holidays for the constructor's year.
    /// </summary>
    public List<DateTime> Holidays { get; init; }
    
    public CalendarDayValidationService(int year)
    {
        Holidays = Domain.Common.Holidays.GetHolidays(year);
    }

    /// <summary>
    /// Returns true when a check should run: an empty filter list enables every check, otherwise
    /// only the listed ones run.
    /// </summary>
    private static bool FilterError(ScheduleError[] filters, ScheduleError src)
    {
        return filters.Length == 0 || filters.Contains(src);
    }
    
    public static DayValidation Validate(ICollection<CalendarDay> calendarDays, DateTime dayToValidate,
        ApplicationUserWorkScheme workScheme, CompanyRcpWarningConfiguration warningConfig, string language = "pl",
        params ScheduleError[] filters)
    {
        // Drops the time so the date equality lookups below match entries stored at midnight.
        dayToValidate = dayToValidate.Date;

        var result = new DayValidation("")
        {
            ValidatedSuccessfully = true
        };
        
        // With no scheme, or a day before the billing period, the result stays successful and no
        // check runs.
        if (workScheme is null || workScheme.BillingPeriodStartDate.Date > dayToValidate)
        {
            return result;
        }
        
        // For example, with a billing start on the 1st and validation on the 8th, the gap is 7
        // days, so the weekly rest and days-off checks may run.
        var calculateWeeklyLimit = dayToValidate - workScheme.BillingPeriodStartDate.Date >= TimeSpan.FromDays(7);
        var hasYesterdayWorkDay = dayToValidate - workScheme.BillingPeriodStartDate.Date >= TimeSpan.FromDays(1);
        var yesterdaywWrkDay = calendarDays.FirstOrDefault(d => d.Day == dayToValidate.AddDays(-1));
        var calendarDay = calendarDays.FirstOrDefault(d => d.Day == dayToValidate);
        
        // A date with no entry in the collection passes unchecked.
        if (calendarDay is null)
        {
            return result;
        }
        
        
        if (FilterError(filters, ScheduleError.MaxDailyWorkNorm))
        {
            // Scheduled ticks are compared with DailyLimit read as minutes; for example, a limit
            // of 480 is 8 h, so a 9 h day adds the error.
            var calendarWorkHours = TimeSpan.FromTicks(calendarDay.ScheduleWorkHoursTicks);
            var dailyLimit = TimeSpan.FromMinutes(workScheme.DailyLimit);
            
            if (calendarWorkHours > dailyLimit)
            {
                result.AppendError($"{Constants.DotPrefix()}{Constants.Strings.ScheduleErrors.DailyWorkLimit(language)}");
            }
        }
        
        // PRACA JEDNEGO DNIA
        if (hasYesterdayWorkDay && FilterError(filters, ScheduleError.Workday))
        {
            // Flags a start less than 24 h after yesterday's start, for example 8:00 then 7:00 (23
            // h). A null start today makes the lifted comparison false before .Value is reached.
            // Starts at exactly midnight are exempt.
            if (yesterdaywWrkDay?.ScheduleStart != null
                && calendarDay.ScheduleStart?.Subtract(yesterdaywWrkDay.ScheduleStart.Value) < TimeSpan.FromHours(24)
                && calendarDay.ScheduleStart.Value.TimeOfDay != TimeSpan.Zero
                && workScheme.DisableSameDayWorkAlert == false)
            {
                result.AppendError($"{Constants.DotPrefix()}{Constants.Strings.ScheduleErrors.Workday(language)}");
            }
        }

        // ODPOCZYNEK DOBOWY
        if (hasYesterdayWorkDay && FilterError(filters, ScheduleError.DailyRest))
        {
            if (yesterdaywWrkDay?.ScheduleEnd != null
                && calendarDay.ScheduleStart != null)
            {
                // The required rest is the larger of 11 h and yesterday's worked hours, unless
                // ConstRestHours fixes it at 11. For example, a 22:00 end followed by a 07:00
                // start gives 9 h, which is under 11 h.
                var workDayToSpan = TimeSpan.FromTicks(yesterdaywWrkDay.ScheduleWorkHoursTicks);
                var restInterval = calendarDay.ScheduleStart.Value.Subtract(yesterdaywWrkDay.ScheduleEnd.Value);
                var minRestTime = workDayToSpan.TotalHours > MinDailyRestHours ? workDayToSpan.TotalHours : MinDailyRestHours;

                if(warningConfig.ConstRestHours)
                {
                    minRestTime = 11;
                }
                
                if (restInterval < TimeSpan.FromHours(minRestTime))
                {
                    if (calendarDay.ScheduleStart.Value.TimeOfDay != TimeSpan.Zero && workScheme.DisableDailyRestInterruptedAlert == false)
                    {
                        result
                            .AppendError($"{Constants.DotPrefix()}{Constants.Strings.ScheduleErrors.DailyRest(minRestTime, language)}");
                    }
                }
            }
        }

        // This weekday gates all three weekly checks; if the scheme returns no period start, it
        // falls back to Sunday (DayOfWeek value 0).
        var dayOfWeekMinusOne = workScheme.GetStartDateOfWorkSchemePeriod(dayToValidate)?.AddDays(-1).DayOfWeek ?? 0;
        var weeklyLimitDate = dayOfWeekMinusOne;
        
        // PRACA TYGODNIOWA
        if (calculateWeeklyLimit && calendarDay.Day.DayOfWeek == weeklyLimitDate && FilterError(filters, ScheduleError.WeeklyRest))
        {
            var daysToMinus = workScheme.WeeklyRestDaySize;
            var restTime = TimeSpan.Zero;
            var isWeeklyRest = false;
            var daysChecked = false;
            
            // Walks offsets from WeeklyRestDaySize down to WeeklyRestDaySize − 8; with a size of 7
            // that is 7 down to −1. A missing day adds nothing. A free day adds 24 h, and a worked
            // day adds its start time. If 35 h is not reached, the count restarts from the hours
            // after that day's end. For example, an end at 22:00 leaves 2 h, a free day brings it
            // to 26 h, and a 09:00 start reaches 35 h.
            while (daysToMinus >= workScheme.WeeklyRestDaySize - 8)
            {
                var cd = calendarDays.FirstOrDefault(c => c.Day == calendarDay.Day.AddDays(daysToMinus * -1));
                
                if(cd is null)
                {
                    daysToMinus--;
                    continue;
                }
                
                if (cd.ScheduleWorkHoursTicks == 0)
                {
                    restTime += TimeSpan.FromHours(24);
                }
                else
                {
                    restTime += TimeSpan.FromTicks(cd.ScheduleStart?.TimeOfDay.Ticks ?? 0);
                    daysChecked = true;
                }
                
                if (restTime >= TimeSpan.FromHours(MinWeeklyRestHours))
                {
                    isWeeklyRest = true;
                    break;
                }
                
                if (daysChecked)
                {
                    var ticksToCheck = TimeSpan.FromHours(24).Ticks;
                    restTime = TimeSpan.FromTicks(ticksToCheck
                                         - (cd.ScheduleEnd?.TimeOfDay.Ticks ?? ticksToCheck));
                    daysChecked = false;
                }
                
                daysToMinus--;
            }

            if (!isWeeklyRest)
            {
                result
                    .AppendError($"{Constants.DotPrefix()}{Constants.Strings.ScheduleErrors.WeeklyRest(MinWeeklyRestHours, language)}");
            }
        }
        
        // Liczba obowiążkowych dni wolnych
        if (calculateWeeklyLimit && calendarDay.Day.DayOfWeek == weeklyLimitDate && FilterError(filters, ScheduleError.NumberOfObligatoryDaysOff))
        {
            // Counts days with zero scheduled ticks from WeeklyRestDaySize days before down to the
            // day before; the validated day and missing days are not counted.
            var daysToMinus = workScheme.WeeklyRestDaySize;
            var daysFree = 0;
            while (daysToMinus >= 1)
            {
                var cd = calendarDays.FirstOrDefault(c => c.Day == calendarDay.Day.AddDays(daysToMinus * -1));
                if(cd is null)
                {
                    daysToMinus--;
                    continue;
                }
                
                if (cd.ScheduleWorkHoursTicks == 0)
                {
                    daysFree++;
                }
                
                
                daysToMinus--;
            }

            if (daysFree < NumberOfObligatoryDaysOff && workScheme.DisableFreeDaysNotPlannedAlert == false)
            {
                result
                    .AppendError($"{Constants.DotPrefix()}{Constants.Strings.ScheduleErrors.NumberOfObligatoryDaysOffMoreThanNorm(language)}");
            }
        }
        
        // Not gated by the seven-day check; it sums the validated day and the six days before it.
        if (calendarDay.Day.DayOfWeek == weeklyLimitDate && FilterError(filters, ScheduleError.MaxWeeklyWorkNorm))
        {
            var daysToMinus = 6;
            long weeklyWorkHoursTicks = 0;
            while (daysToMinus >= 0)
            {
                var cd = calendarDays.FirstOrDefault(c => c.Day == calendarDay.Day.AddDays(daysToMinus * -1));
                if(cd is not null)
                {
                    weeklyWorkHoursTicks += cd.ScheduleWorkHoursTicks;
                }
                
                daysToMinus--;
            }

            var weeklyHours    = TimeSpan.FromTicks(weeklyWorkHoursTicks);
            var normHours      = TimeSpan.FromMinutes(workScheme.WeeklyNorm);
            // A WeeklyLimit of zero or less falls back to WeeklyNorm; for example, a norm of 2400
            // minutes gives a 40 h limit.
            var limitHours     = workScheme.WeeklyLimit > 0
                ? TimeSpan.FromMinutes(workScheme.WeeklyLimit)
                : normHours;

            if (!workScheme.DisableWeeklyNormExceededAlert && weeklyHours > limitHours)
            {
                result
                    .AppendError($"{Constants.DotPrefix()}{Constants.Strings.ScheduleErrors.WeeklyWorkLimit(language)}");
            }
        }

        result.Commit();
        return result;
    }
}
