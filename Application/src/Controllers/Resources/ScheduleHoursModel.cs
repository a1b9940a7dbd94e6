/*
 * Schedule hour entry whose InitTimeSpans parses the text times and classifies how much of the
 * resulting span the given work time covers.
 */
using System;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;

namespace Application.Controllers.Resources;

public class ScheduleHoursModel
{
    public UnixTimestamp    StartDate    { get; set; }
    public UnixTimestamp    EndDate      { get; set; }
    public string           StartTime    { get; set; }
    public string           EndTime      { get; set; }
    [Obsolete("Use Break and Name instead")]
    public int              ScheduleType { get; set; }
    public string           Name         { get; set; }
    public bool             Break        { get; set; }
    public ScheduleBelongs  Belongs      { get; set; }
    public TimeSpan         StartTimeTimeSpan { get; set; }
    public TimeSpan         EndTimeTimeSpan { get; set; }
    public TimeSpan         WorkTimeTicks { get; set; }
    
    public void InitTimeSpans(TimeSpan workTimeTicks)
    {
        // When TryToTimeSpan yields null, zero is used instead.
        StartTimeTimeSpan = StartTime.TryToTimeSpan() ?? TimeSpan.Zero;
        EndTimeTimeSpan = EndTime.TryToTimeSpan() ?? TimeSpan.Zero;
        // An end earlier than the start is treated as crossing midnight, so 22:00 to 06:00 gives
        // 06:00 + 24h - 22:00 = 8 hours.
        var fullTimeSpan = EndTimeTimeSpan < StartTimeTimeSpan 
            ? EndTimeTimeSpan + TimeSpan.FromDays(1) - StartTimeTimeSpan 
            : EndTimeTimeSpan - StartTimeTimeSpan;
        WorkTimeTicks = workTimeTicks;
        // With an 8-hour span, a work time of 3 hours is Partly, exactly 8 hours is Full and zero
        // is Zero.
        if (workTimeTicks > TimeSpan.Zero && workTimeTicks < fullTimeSpan)
        {
            Belongs = ScheduleBelongs.Partly;
            return;
        }

        // When start equals end the span is zero, so a zero work time lands here as Full before
        // the Zero check is reached.
        if (workTimeTicks == fullTimeSpan) 
        {
            Belongs = ScheduleBelongs.Full;
            return;
        }

        // A negative work time, or one longer than the span, matches no branch and leaves Belongs
        // unchanged.
        if (workTimeTicks == TimeSpan.Zero)
        {
            Belongs = ScheduleBelongs.Zero;
        }
    }
}
