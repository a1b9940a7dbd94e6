/*
 * Defines the create and update period-pattern inputs, each with a list of pattern-day references
 * carrying an index. It also adds a Mapperly-marked extension that copies a create model onto an
 * existing PatternPeriod.
 */
using System.Linq;

namespace Application.Controllers.Resources
{
    public class PeriodDay
    {
        public int Index { get; set; }
        public int Id { get; set; }
    }

    public class CreatePeriodPatternModel
    {
        public string Name { get; set; }

        public Domain.Common.UnixTimestamp StartDate { get; set; }

        public Domain.Common.UnixTimestamp? EndDate { get; set; }

        public bool IsActive { get; set; }

        public List<PeriodDay> Days { get; set; }

        /// <summary>
        /// Days starts empty, so a model built without days maps to an empty day list.
        /// </summary>
        public CreatePeriodPatternModel()
        {
            Days = new List<PeriodDay>();
        }
    }


    public class UpdatePeriodPatternModel : CreatePeriodPatternModel
    {
        public int Id { get; set; }
    }


    [Riok.Mapperly.Abstractions.Mapper]
    public static partial class PeriodPatternMapper
    {
        /// <summary>
        /// Does nothing when either argument is null. Only Name, IsActive and Days are copied;
        /// StartDate and EndDate on the target stay as they were.
        /// </summary>
        public static void ApplyUpdate(this Domain.PatternPeriod target, CreatePeriodPatternModel source)
        {
            if (source == null || target == null)
            {
                return;
            }

            target.Name = source.Name;
            target.IsActive = source.IsActive;
            // Replaces the day list wholesale, so each update produces new entries with new Guids.
            target.Days = MapDays(source.Days);
        }

        private static List<Domain.PatternPeriodPatternDay> MapDays(List<PeriodDay> days)
        {
            // Sorts by Index before building entries; indexes 3 and 1 come out as 1, 3. A null
            // Days list makes OrderBy throw ArgumentNullException.
            return days
                .OrderBy(x => x.Index)
                .Select(x => new Domain.PatternPeriodPatternDay
                {
                    PatternDayId = x.Id,
                    Index = x.Index,
                    Guid = Guid.NewGuid()
                }).ToList();
        }
    }
}
