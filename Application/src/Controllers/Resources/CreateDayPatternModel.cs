/*
 * Describes a day pattern to create: its name, unique shortcut, day-type flags, colors and ordered
 * time definitions. Each time definition gives start, end and work time as text, an index, and
 * flags for work-time-only and break entries with an optional custom name.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources
{
    public class CreateDayPatternModel
    {
        public string Name { get; set; }

        public string UniqueShortcut { get; set; }

        public bool DayOff { get; set; }

        public bool Holiday { get; set; }

        public bool DisableErpUpdate { get; set; }

        public bool Sunday { get; set; }

        public bool ShowOnAdditional { get; set; }

        public string BackgroundColor { get; set; }

        public string Color { get; set; }

        public ICollection<PatternDayTimeDefinitionResource> TimeDefinition { get; set; }

        /// <summary>
        /// TimeDefinition starts empty so callers need no null check before adding.
        /// </summary>
        public CreateDayPatternModel()
        {
            TimeDefinition = new List<PatternDayTimeDefinitionResource>();
        }
    }

    public class PatternDayTimeDefinitionResource
    {
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string WorkTime { get; set; }

        public int Index { get; set; }

        public bool OnlyWorkTime { get; set; }

        public bool Break { get; set; }

        public string CustomName { get; set; }
    }
}
