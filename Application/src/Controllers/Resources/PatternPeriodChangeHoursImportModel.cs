/*
 * Import shape pairing a card number with per-day schedule entries whose start and finish times
 * are kept as unparsed strings.
 */
using System.Collections.Generic;
using Domain.Common;

namespace Application.Controllers.Resources;
public class PatternPeriodChangeHoursImportModel
{
    public string                     RcpCardNumber { get; set; }
    /// <summary>
    /// Defaults to an empty list, not null.
    /// </summary>
    public List<ScheduleDefinition> Schedule    { get; set; } = [];
}
public class ScheduleDefinition
{
    public UnixTimestamp                 Day           { get; set; }
    public string                        StartTime     { get; set; }
    public string                        FinishTime    { get; set; }
    public string                        EventCode     { get; set; }
}
