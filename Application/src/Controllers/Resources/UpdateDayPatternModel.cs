/*
 * Update model for a pattern day plus a Mapperly-marked extension that copies fields from a create
 * model onto an existing PatternDay. The extension also rebuilds the day's time definitions. Each
 * definition's start, end and work time are parsed from strings, and the span between start and
 * end, compared with the work time, decides how the block belongs to work time.
 */
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Riok.Mapperly.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace Application.Controllers.Resources
{
    public class UpdateDayPatternModel : CreateDayPatternModel
    {
        public int Id { get; set; }
    }

    [Mapper]
    public static partial class PatternDayMapper
    {
        public static void ApplyUpdate(this PatternDay target, CreateDayPatternModel source)
        {
            // Null on either side leaves the target untouched.
            if (source == null || target == null)
                return;


            target.Name = source.Name;
            target.UniqueShortcut = source.UniqueShortcut;
            target.DisableErpUpdate = source.DisableErpUpdate;
            target.DayOff = source.DayOff;
            target.Holiday = source.Holiday;
            target.Sunday = source.Sunday;
            target.ShowOnAdditional = source.ShowOnAdditional;
            target.BackgroundColor = source.BackgroundColor;
            target.Color = source.Color;
            // Time definitions are replaced, not merged, with the existing list.
            target.TimeDefinitions = MapPatternDayTimeDefinitions(source.TimeDefinition);
        }

        private static List<PatternDayTimeDefinition> MapPatternDayTimeDefinitions(ICollection<PatternDayTimeDefinitionResource> source)
        {
            // A null source yields an empty list, which clears the day's definitions.
            if (source == null)
                return new List<PatternDayTimeDefinition>();

            var result = new List<PatternDayTimeDefinition>(source.Count);

            foreach (var time in source)
            {
                var workTimeTicks = time.WorkTime.ToTimeSpan().Ticks;
                // If either time is blank, both are overwritten on the input resource itself.
                // Start becomes midnight and end becomes midnight plus the work time, so a work
                // time of 08:00 gives a block from 00:00 to 08:00.
                if (string.IsNullOrWhiteSpace(time.StartTime) || string.IsNullOrWhiteSpace(time.EndTime))
                {
                    time.StartTime = TimeSpan.Zero.ToShortTime();
                    time.EndTime = (TimeSpan.Zero + TimeSpan.FromTicks(workTimeTicks)).ToShortTime();
                }

                var start = time.StartTime.ToTimeSpan();
                var end = time.EndTime.ToTimeSpan();
                var diff = end - start;
                // A block crossing midnight gets one day added. For example, 22:00 to 06:00 gives
                // minus 16 hours, which becomes 8 hours.
                if (diff < TimeSpan.Zero)
                    diff = diff.Add(TimeSpan.FromDays(1));
                var workHours = diff.Ticks;

                // A span equal to the work time is Full, even 0 equal to 0. A positive work time
                // shorter than the span is WorkTime. Zero work time, or a work time longer than
                // the span (10 hours in an 8-hour block, say), stays NotWorkTime.
                var belongToMode = ScheduleBelongs.NotWorkTime;
                if (workHours == workTimeTicks)
                    belongToMode = ScheduleBelongs.Full;
                else if (0 < workTimeTicks && workTimeTicks < workHours)
                    belongToMode = ScheduleBelongs.WorkTime;
                else if (workTimeTicks == 0)
                    belongToMode = ScheduleBelongs.NotWorkTime;

                // Stores the parsed TimeSpans and the raw work-time ticks, not the input strings.
                result.Add(new PatternDayTimeDefinition
                {
                    Index = time.Index,
                    StartTime = start,
                    EndTime = end,
                    WorkTimeTicks = workTimeTicks,
                    OnlyWorkTime = time.OnlyWorkTime,
                    BelongsToWorkTime = belongToMode,
                    Break = time.Break,
                    CustomName = time.CustomName
                });
            }
            return result;
        }
    }
}
