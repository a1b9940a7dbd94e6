/*
 * A schedule value holds either free text or a reference to an HR component dictionary value, and
 * may be tied to an HR component model. Equals and SetValue choose the mode by whether a
 * dictionary id is passed, and TryGetTime reads text as a duration.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Helpers;

namespace Domain.WorkTimes
{
    public record WorkTimeScheduleValue
    {
        public int Id { get; init; }
        [StringLength(1024)]
        public string? Value { get; private set; }
        public int? HrComponentDictionaryValueId { get; private set; }
        public HrComponentDictionaryValue HrComponentDictionaryValue { get; private set; }
        public int WorkTimeScheduleId { get; init; }
        public WorkTimeSchedule WorkTimeSchedule { get; init; }
        public int? HrComponentModelId { get; init; }
        public HrComponentModel HrComponentModel { get; init; }

        public bool Equals(string value = null, int? dictionaryId = null)
        {
            if (dictionaryId.HasValue)
            {
                return HrComponentDictionaryValueId == dictionaryId;
            }
            else
            {
                // Only the argument is trimmed here, and SetValue trims when storing, so text set
                // through it compares consistently. A null argument matches a null Value.
                return value?.Trim() == Value;
            }
        }

        public void SetValue(string value = null, int? dictionaryId = null)
        {
            if (dictionaryId.HasValue)
            {
                Value = null;
                HrComponentDictionaryValueId = dictionaryId.Value;
            }
            else
            {
                // Text mode leaves HrComponentDictionaryValueId as it was.
                Value = value?.Trim();
            }
        }

        public static TimeSpan TryGetTime(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return TimeSpan.Zero;
            // With a colon, the text is parsed as a TimeSpan string, so "1:30" gives 1 hour 30
            // minutes. Otherwise it is a number of hours read by BasicExtensions.TryGetDouble, so
            // 1.5 gives 90 minutes. Unparsable, NaN or infinite input gives zero.
            if (value.Contains(":"))
            {
                if (TimeSpan.TryParse(value, out var time))
                    return time;
            }
            else
            {
                if (BasicExtensions.TryGetDouble(value, out var number))
                {
                    if (double.IsNaN(number) || double.IsInfinity(number))
                        return TimeSpan.Zero;
                    return TimeSpan.FromHours(number);
                }
            }
            return TimeSpan.Zero;
        }
    }
}
