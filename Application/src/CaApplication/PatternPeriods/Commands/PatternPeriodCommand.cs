/*
 * Describes schedule-change requests: a user with chosen dates, and a time definition with an
 * optional start, end, breaks and name whose day ranges are computed lazily and cached, plus
 * helpers that fold and bound time spans.
 */
using DevExtreme.AspNet.Data;

namespace Application.CaApplication.PatternPeriods.Commands
{
   public sealed record UserIdDatesChangeSchedules(string UserId, List<DateOnly> Dates);
   public sealed partial record ChangeSchedulesTimeDefinition(
    TimeOnly? StartTime,
    TimeOnly? EndTime,
    ChangeSchedulesBreakDefinition[] Breaks, // Breaks: [{BreakStart, BrekaEnd},....]
    string CustomName = null) 
   {
        /// <summary>
        /// Filled on the first read of TimeRanges and reused afterwards.
        /// </summary>
        private TimeRange[] _timeRanges;

        /// <summary>
        /// Przedziały czasowe w dniu, łącznie z przerwami.
        /// </summary>
        public TimeRange[] TimeRanges => _timeRanges ??= ComputeTimeRanges();

        internal static TimeSpan NormalizeToDay(TimeSpan t, in TimeSpan day)
        {
            // Subtracts one day at most: with a 24h day, 25h becomes 1h, but 49h becomes 25h.
            return t >= day ? t - day : t;
        }

        internal static TimeSpan Clamp(TimeSpan value, TimeSpan max)
        {
            // Keeps the value within zero to max: -5m gives zero, and 10h with an 8h max gives 8h.
            if (value < TimeSpan.Zero)
                return TimeSpan.Zero;
            return value > max ? max : value;
        }

        public sealed record TimeRange(TimeOnly StartTime, TimeOnly EndTime, bool IsBreak, TimeSpan WorkTime);
   }

   public record struct ChangeSchedulesBreakDefinition(
    TimeOnly BreakStart,
    TimeOnly BreakEnd,
    TimeSpan WorkTime = default)
   {
       /// <summary>
       /// Redeclared with setters so a break's times can change after construction.
       /// </summary>
       public TimeOnly BreakStart { get; set; } = BreakStart;
       public TimeOnly BreakEnd { get; set; } = BreakEnd;
       public TimeSpan WorkTime { get; set; } = WorkTime; // opcjonalnie: ilość przepracowanego czasu podczas przerwy
   }
}
