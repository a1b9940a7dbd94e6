/*
 * Data shapes for schedule sync: a user's export model, keyed by a foreign id, holds work-hour
 * entries that pair optional times and breaks with the dates they apply to.
 */
using System.Text.Json;
using Application.Abstractions;
using Application.Core;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public class WorkHourSyncModel
{
    public string? Name { get; init; }

    public TimeSpan? StartTime { get; init; }
    public TimeSpan? EndTime { get; init; }
    public bool OnlyWorkTime { get; init; }

    /// <summary>
    /// No real default, so creators must set Dates, unlike Breaks, which starts empty.
    /// </summary>
    public DateTime[] Dates { get; init; } = null!;

    public WorkHourBreak[] Breaks { get; init; } = [];

    public bool IsHoliday { get; init; }
}

public class UserWorkScheduleExportModel
{
    public int ForeignId { get; init; }

    public WorkHourSyncModel[] Hours { get; init; } = null!;
}
