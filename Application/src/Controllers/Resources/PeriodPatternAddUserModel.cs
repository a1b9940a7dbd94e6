/*
 * Request shape giving one user a priority, day of week, start date and optional end date.
 */
using Domain.Common;

namespace Application.Controllers.Resources;

public class PeriodPatternAddUserModel
{
    public int    Priority   { get; set; }
    public int    DayOfWeek  { get; set; }
    public string UserId     { get; set; }
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp? EndDate { get; set; }
}
