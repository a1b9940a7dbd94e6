/*
 * Holds the handler's result: one item per user and day, with the day as "yyyy-MM-dd" text and a
 * list of named times.
 */
using System;
using System.Collections.Generic;

namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeScheduleTPI;

public class WorkTimeScheduleTpiBrief
{
    public Guid Id { get; set; }
    public string Day { get; set; }
    public string User { get; set; }
    /// <summary>
    /// Starts empty so the handler can add entries without a null check.
    /// </summary>
    public ICollection<WorkTimeScheduleTpiTimeSheetBrief> Timesheet { get; set; } = new List<WorkTimeScheduleTpiTimeSheetBrief>();
}

public class WorkTimeScheduleTpiTimeSheetBrief
{
    public string Name { get; set; }
    public string Time { get; set; }
}
