/*
 * Describes one work-time record of a calendar day: its id, entrance and exit as ToIso8601
 * strings, and the time between them in ticks.
 */
using System;
using Domain;
using Domain.Helpers;

namespace Application.Core.Models.Dto;

public class CalendarDayWorkTime
{
    public CalendarDayWorkTime()
    {
        // Empty constructor for deserialization
    }

    public CalendarDayWorkTime(int workTimeId, DateTime? entrance, DateTime? exit)
    {
        this.Id = workTimeId;
        this.Entrance = entrance?.ToIso8601();
        this.Exit = exit?.ToIso8601();

        // Ticks stays 0 unless both times are present. For example, entrance 08:00 and exit 16:30
        // give 8.5 hours in ticks.
        if (entrance.HasValue && exit.HasValue)
        {
            Ticks = (exit.Value - entrance.Value).Ticks;
        }

    }

    public int Id { get; init; }
    public string Entrance { get; init; }
    public string Exit { get; init; }
    public long Ticks { get; init; }
}
