/*
 * Holds a work time's schedule as a list of values. GetDescribedTimeSpan reads the plain duration
 * from the first value that is tied to neither an HR component model nor a dictionary value.
 */
using Domain.Common;
namespace Domain.WorkTimes
{
    public record WorkTimeSchedule
    {
        public int Id { get; init; }
        public DateTime LastUpdateDate { get; set; } = DateTime.Now;
        public ErpStatus ErpStatus { get; set; }
        public int WorkTimeId { get; init; }
        public WorkTime WorkTime { get; init; }
        public List<WorkTimeScheduleValue> Values { get; set; } = new List<WorkTimeScheduleValue>();

        public TimeSpan GetDescribedTimeSpan()
        {
            var value = Values.FirstOrDefault(x => !x.HrComponentModelId.HasValue && !x.HrComponentDictionaryValueId.HasValue)?.Value;
            if (!string.IsNullOrEmpty(value))
            {
                var span = value.AsSpan();
                var separator = span.IndexOf(':');
                if (separator > -1)
                {
                    // The text is split at the first colon, so "7:45" gives 7 hours 45 minutes.
                    // Text with no colon, empty text, or a part that is not an integer (as in
                    // "7:45:00") falls through to zero.
                    if (int.TryParse(span.Slice(0, separator), out var h) && int.TryParse(span.Slice(separator + 1), out var m))
                        return new TimeSpan(h, m, 0);
                }
            }
            return TimeSpan.Zero;
        }
    }
}
