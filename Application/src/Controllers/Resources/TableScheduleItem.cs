using System;
using Domain.Helpers;
using System.Text.Json.Serialization;
#nullable enable

namespace Application.Controllers.Resources
{
    public class TableScheduleItem
    {
        public string ScheduleStartTime { get; set; }
        public string ScheduleEndTime { get; set; }
        public int Month { get; set; }
        public bool Valid { get; set; }
        public bool CanQuickChangeSchedule { get; set; } = true;
        public string ScheduleName { get; set; }
        public string DayName { get; set; }

        public string UniqueShortcut { get; set; }
        public string Top { get; set; }
        /// <summary>
        /// Computed on each read and serialized with the item; null when Top is empty or
        /// unparsable.
        /// </summary>
        public double? TopMinutes => TrySetTotalTime(Top, false);
        public double? TopHours => TrySetTotalTime(Top, true);
        public string TopTooltip { get; set; }
        public string Bottom { get; set; }
        public double? BottomMinutes => TrySetTotalTime(Bottom, false);
        public double? BottomHours => TrySetTotalTime(Bottom, true);

        /// <summary>
        /// With WhenWritingDefault, false flags and null strings are left out of the JSON.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool CrossText { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string VerticalAlign { get; set; }
        public bool? HideTop { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string BottomBorder { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string BottomBackgroundColor { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string BottomTooltip { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string BottomFontColor { get; set; }
        public string BackgroundColor { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string FontColor { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string BorderLeft { get; set; }
        public long? ColumnIndex { get; set; }
        public bool AdditionalColumn { get; set; }
        public int? AdditionalColumnIndex { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool IntVal { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool RepeatingLinearGradient { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Today { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool RcpError { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Blink { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Asterisk { get; set; }
        /// <summary>
        /// Tries to extract time span from the given time string 
        /// </summary>
        /// <param name="shortTime">Full time string OR full schedule string</param>
        /// <param name="inHours">Time in hours OR minutes, if is set</param>
        /// <returns>Value from Time string OR calculated from the entire string of the schedule</returns>
        private static double? TrySetTotalTime(string? shortTime, bool inHours = false)
        {
            if (string.IsNullOrWhiteSpace(shortTime))
                return null;

            // A plain time value is tried first; only when that fails is the text read as a "start
            // - end" schedule.
            TimeSpan? ts = shortTime.TryToTimeSpan() ?? TryExtractTimeSpanFromScheduleString(shortTime);
            if (ts.HasValue)
                return inHours ? Math.Round(ts.Value.TotalHours, 5) : ts.Value.TotalMinutes;
            return null;
        }
        /// <summary>
        /// Calculates the duration of a schedule given as a start and an end time
        /// </summary>
        private static TimeSpan? TryExtractTimeSpanFromScheduleString(string? schedule)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(schedule)) 
                    return null;

                // Works like building blocks, makes no memory allocations, optimizes performance
                ReadOnlySpan<char> span = schedule.AsSpan();
                // Only strings starting with a digit are parsed as schedules; anything else yields
                // null before splitting.
                if (!int.TryParse(span.Slice(0, 1), out _))
                    return null;

                MemoryExtensions.SpanSplitEnumerator<char> segmentsEnumerator;
                // If it contains none of the separator characters, set the environment new line as a separator
                if (span.ContainsAny(" - ".AsSpan()))
                {
                    segmentsEnumerator = span.Split(" - ".AsSpan());
                }
                else
                {
                    segmentsEnumerator = span.Split(Environment.NewLine.AsSpan());
                }

                TimeSpan? dEnd = null;
                TimeSpan? dStart = null;
                bool isSecond = false;
                // Further on, work with a span only using the indices obtained from the Range
                foreach (Range range in segmentsEnumerator)
                {
                    ReadOnlySpan<char> rawScheduleSegment = span[range];
                    // A segment without ':' gives idx -1, so Slice throws and the catch turns the
                    // whole result into null.
                    int idx = span[range].IndexOf(':');
                    // The first segment is the start and the second the end; any later segment
                    // overwrites the end.
                    if (isSecond)
                    {
                        // Hours and minutes are parsed as plain integers, so "7:0" and "07:00"
                        // give the same value.
                        dEnd = new TimeSpan(int.Parse(rawScheduleSegment.Slice(0, idx)),
                            int.Parse(rawScheduleSegment.Slice(idx + 1)), 0);
                    }
                    else
                    {
                        dStart = new TimeSpan(int.Parse(rawScheduleSegment.Slice(0, idx)),
                            int.Parse(rawScheduleSegment.Slice(idx + 1)), 0);
                        isSecond = true;
                    }
                }

                // A single time, such as "7:00" with no separator, leaves the end unset and gives
                // null.
                if (dStart == null || dEnd == null)
                    return null;
                // Special case for dates where the Day end and start are the same. 
                /*  Example:
                 *  7:0 - 7:0 - implies that it is a 24h shift
                 *  7:30 - 7:30 - 24 h
                 */
                if (dStart == dEnd)
                {
                    return TimeSpan.FromHours(24);
                }
                // Typical date. Day end > Day Start
                if (dStart < dEnd)
                {
                    return dEnd - dStart;
                }
                // Night date. If the end of the shift is at 6 , but the shift started at 22:00, it means it spans nighttime

                return dEnd + TimeSpan.FromDays(1) - dStart;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A placeholder cell: white background, top part hidden, drawn with the repeating
        /// gradient.
        /// </summary>
        public static TableScheduleItem CreateFakeDay()
        {
            return new TableScheduleItem()
            {
                BackgroundColor = "#FFFFFF",
                HideTop = true,
                RepeatingLinearGradient = true
            };
        }
    }
}
