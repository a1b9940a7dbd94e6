/*
 * Record of one change to an entry's entrance and exit, stored as times of day before, after and
 * original. It also carries the user who changed it and when.
 */
using System;

namespace Application.Core.Repositories.Calendar
{
    public class WorkTimeChangeHistoryCacheModel
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public TimeSpan? EntranceBefore { get; set; }
        public TimeSpan? EntranceAfter { get; set; }
        public TimeSpan? OriginalEntrance { get; set; }
        public TimeSpan? ExitBefore { get; set; }
        public TimeSpan? ExitAfter { get; set; }
        public TimeSpan? OriginalExit { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
