/*
 * Validates an import of user work schedules: the list must be present, and each user schedule
 * goes through one custom callback that checks its Hours entries together. It first flags days
 * listed more than once across all entries, then, per entry, requires a name and dates, requires
 * StartTime and EndTime as a pair, forbids IsHoliday on timed entries, and checks breaks. Breaks
 * must fall inside the entry's range, keep WorkTime within the break length and not overlap; a
 * range ending earlier than it starts is treated as crossing midnight. Failures accumulate, and
 * most carry a CustomState with a code and the schedule's ForeignId.
 */
using FluentValidation;
using Domain.Helpers;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization
{
    public sealed class ImportSchedulesCommandValidator : AbstractValidator<ImportSchedulesCommand>
    {
        public ImportSchedulesCommandValidator()
        {
            // Only the list itself is required here; an empty array passes and leads to no
            // per-schedule checks.
            RuleFor(x => x.UserWorkSchedules).NotNull();
            RuleForEach(x => x.UserWorkSchedules).ChildRules(schedule =>
            {
                // Running every check in one Custom callback on the whole schedule lets each
                // failure include model.ForeignId and lets a single schedule report many failures
                // in one pass.
                schedule.RuleFor(x => x).Custom((model, context) =>
                {
                    // Reject duplicate dates - each date may only appear once per user schedule payload
                    var duplicateDates = model.Hours
                        .Where(h => h.Dates != null)
                        .SelectMany(h => h.Dates!)
                        .GroupBy(d => d.Date)
                        .Where(g => g.Count() > 1)
                        .Select(g => g.Key)
                        .ToArray();

                    // Grouping uses d.Date, so time-of-day parts are ignored and the same day
                    // listed under two different Hours entries, or twice in one entry, counts as a
                    // duplicate; all repeated days are named in one failure.
                    if (duplicateDates.Length > 0)
                    {
                        context.AddFailure(new FluentValidation.Results.ValidationFailure
                        {
                            PropertyName = "Dates",
                            ErrorMessage = $"Duplicate dates found: {string.Join(", ", duplicateDates.Select(d => d.ToString("yyyy-MM-dd")))}. Each date can only appear once per user schedule.",
                            CustomState = new
                            {
                                Code = "DUPLICATE_DATES",
                                model.ForeignId,
                                Dates = duplicateDates
                            }
                        });
                    }

                    // Each entry is checked on its own and nothing stops at the first failure, so
                    // one entry can add several failures, for example a missing name together with
                    // empty dates.
                    foreach (var hour in model.Hours)
                    {
                        if (string.IsNullOrEmpty(hour.Name))
                        {
                            context.AddFailure("Name", "'Name' must not be empty.");
                        }

                        // With the next check this makes StartTime and EndTime all-or-nothing:
                        // both null (an untimed entry) or both set is accepted, and only a lone
                        // value fails.
                        if (hour.EndTime is not null && hour.StartTime is null)
                        {
                            context.AddFailure(new FluentValidation.Results.ValidationFailure
                            {
                                PropertyName = "StartTime",
                                ErrorMessage = "StartTime is required when EndTime is provided.",
                                CustomState = new
                                {
                                    Code = "START_TIME_REQUIRED",
                                    model.ForeignId,
                                    Name = hour.Name,
                                    hour.StartTime,
                                    hour.EndTime,
                                    hour.Dates
                                }
                            });
                        }

                        if (hour.StartTime is not null && hour.EndTime is null)
                        {
                            context.AddFailure(new FluentValidation.Results.ValidationFailure
                            {
                                PropertyName = "EndTime",
                                ErrorMessage = "EndTime is required when StartTime is provided.",
                                CustomState = new
                                {
                                    Code = "END_TIME_REQUIRED",
                                    model.ForeignId,
                                    Name = hour.Name,
                                    hour.StartTime,
                                    hour.EndTime,
                                    hour.Dates
                                }
                            });
                        }

                        // Null and empty arrays fail alike; entries with null Dates were skipped
                        // by the duplicate search, so they fail only here.
                        if (hour.Dates == null || hour.Dates.Length == 0)
                        {
                            context.AddFailure("Dates", "'Dates' must not be empty.");
                        }

                        // Only a timed entry may not be a holiday; an entry with IsHoliday set and
                        // no times passes this check.
                        if (hour.StartTime is not null && hour.EndTime is not null && hour.IsHoliday)
                        {
                            context.AddFailure("IsHoliday", "'Is Holiday' must be equal to 'False'.");
                        }

                        // When exactly one of StartTime and EndTime is set, neither branch below
                        // runs, so its breaks get no checks beyond the pairing failure already
                        // added.
                        if (hour.Breaks != null && hour.Breaks.Length > 0)
                        {
                            if (hour.StartTime is null && hour.EndTime is null)
                            {
                                context.AddFailure(new FluentValidation.Results.ValidationFailure
                                {
                                    PropertyName = "Breaks",
                                    ErrorMessage = "Breaks must be empty when both StartTime and EndTime are null.",
                                    CustomState = new
                                    {
                                        Code = "BREAKS_NOT_ALLOWED_WITHOUT_TIME",
                                        model.ForeignId,
                                        Name = hour.Name,
                                        hour.Breaks,
                                        hour.Dates
                                    }
                                });
                            }
                            else if (hour.StartTime is not null && hour.EndTime is not null)
                            {
                                var mainStart = hour.StartTime.Value;
                                var mainEnd = hour.EndTime.Value;
                                // When EndTime is earlier than StartTime, e.g. 22:00 to 06:00, the
                                // shift is taken to cross midnight; equal times count as a
                                // same-day shift, so any break must then start and end at exactly
                                // that time.
                                var isOvernightShift = mainEnd < mainStart;

                                foreach (var b in hour.Breaks)
                                {
                                    bool isBreakInside;
                                    if (isOvernightShift)
                                    {
                                        // The shift crosses midnight: a break may lie in the evening part
                                        // (from mainStart) or in the morning part (up to mainEnd).
                                        var startInRange = (b.StartTime >= mainStart) || (b.StartTime < mainEnd);
                                        // Example for 22:00 to 06:00: a 23:00–23:30 break passes
                                        // through the evening tests, a 02:00–02:30 break passes
                                        // through the morning tests, and a 12:00–12:30 break fails
                                        // both.
                                        var endInRange = (b.EndTime > mainStart) || (b.EndTime <= mainEnd);
                                        isBreakInside = startInRange && endInRange;
                                    }
                                    else
                                    {
                                        // Bounds are inclusive, so a break may start exactly at
                                        // StartTime and end exactly at EndTime; for 08:00 to
                                        // 16:00, 12:00–12:30 passes and 15:45–16:15 fails.
                                        isBreakInside = (b.StartTime >= mainStart && b.EndTime <= mainEnd);
                                    }

                                    // A break outside the range still goes on to the WorkTime and
                                    // overlap checks, so it can add more failures.
                                    if (!isBreakInside)
                                    {
                                        context.AddFailure(new FluentValidation.Results.ValidationFailure
                                        {
                                            PropertyName = "Breaks",
                                            ErrorMessage = $"Break ({b.StartTime} - {b.EndTime}) must be within main time range ({hour.StartTime.Value} - {hour.EndTime.Value}).",
                                            CustomState = new
                                            {
                                                Code = "BREAK_OUTSIDE_TIME_RANGE",
                                                model.ForeignId,
                                                Name = hour.Name,
                                                hour.StartTime,
                                                hour.EndTime,
                                                BreakStartTime = b.StartTime,
                                                BreakEndTime = b.EndTime,
                                                hour.Dates
                                            }
                                        });
                                    }

                                    // Validate the supplied billable WorkTime is neither negative nor exceeding the break duration.
                                    var breakDuration = DateTimeExtensions.CalculateWorkTime(b.StartTime, b.EndTime);
                                    if (b.WorkTime < TimeSpan.Zero || b.WorkTime > breakDuration)
                                    {
                                        context.AddFailure(new FluentValidation.Results.ValidationFailure
                                        {
                                            PropertyName = "Breaks",
                                            ErrorMessage = $"Break billable WorkTime ({b.WorkTime}) must be between 0 and the break duration ({breakDuration}).",
                                            CustomState = new
                                            {
                                                Code = "BREAK_WORKTIME_OUT_OF_RANGE",
                                                model.ForeignId,
                                                Name = hour.Name,
                                                b.StartTime,
                                                b.EndTime,
                                                b.WorkTime,
                                                hour.Dates
                                            }
                                        });
                                    }
                                }

                                // Overnight, a break starting before mainEnd gets one day added to
                                // its sort key, so morning-part breaks order after evening-part
                                // ones and the neighbour comparison below follows shift order.
                                var sortedBreaks = hour.Breaks
                                    .OrderBy(b => isOvernightShift && b.StartTime < mainEnd ? b.StartTime.Add(TimeSpan.FromDays(1)) : b.StartTime)
                                    .ToArray();

                                // Only neighbours in sorted order are compared, and with a single
                                // break the loop does not run. A break ending exactly when the
                                // next starts, e.g. 10:00–10:30 then 10:30–11:00, passes, while
                                // 10:00–10:45 then 10:30–11:00 fails.
                                for (int i = 0; i < sortedBreaks.Length - 1; i++)
                                {
                                    var current = sortedBreaks[i];
                                    var next = sortedBreaks[i + 1];

                                    var currentEnd = current.EndTime;
                                    var nextStart = next.StartTime;

                                    if (isOvernightShift)
                                    {
                                        // Times before mainEnd belong to the morning part and are
                                        // moved a day later before comparing; for 22:00 to 06:00,
                                        // a 23:00–23:30 break followed by one at 02:00 compares
                                        // 23:30 with next-day 02:00 and passes, where a plain
                                        // comparison would report an overlap.
                                        if (currentEnd < mainEnd) currentEnd = currentEnd.Add(TimeSpan.FromDays(1));
                                        if (nextStart < mainEnd) nextStart = nextStart.Add(TimeSpan.FromDays(1));
                                    }

                                    if (currentEnd > nextStart)
                                    {
                                        context.AddFailure(new FluentValidation.Results.ValidationFailure
                                        {
                                            PropertyName = "Breaks",
                                            ErrorMessage = $"Breaks overlap: ({current.StartTime} - {current.EndTime}) and ({next.StartTime} - {next.EndTime}).",
                                            CustomState = new
                                            {
                                                Code = "BREAKS_OVERLAP",
                                                model.ForeignId,
                                                Name = hour.Name,
                                                hour.StartTime,
                                                hour.EndTime,
                                                Break1Start = current.StartTime,
                                                Break1End = current.EndTime,
                                                Break2Start = next.StartTime,
                                                Break2End = next.EndTime,
                                                hour.Dates
                                            }
                                        });
                                    }
                                }
                            }
                        }
                    }
                });
            });
        }
    }
}
