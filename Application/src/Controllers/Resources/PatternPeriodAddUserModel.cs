/*
 * Plain request shape holding a pattern id, priority, date range, override flag and target user
 * ids.
 */
using System.Collections.Generic;
using Domain.Common;

namespace Application.Controllers.Resources;

public class PatternPeriodAddUserModel
{
    public int           PatternId { get; set; }
    public int           Priority { get; set; }
    public int           FirstPatterDay { get; set; }
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public bool          OverrideSundayAndHolidays { get; set; }
    /// <summary>
    /// Defaults to an empty list rather than null.
    /// </summary>
    public List<string>  UserIds { get; set; } = new ();
}
