/*
 * Carries a start and an end UnixTimestamp bounding a date range.
 */
using Domain.Common;

namespace Application.Controllers.Resources;

public class CalculateCalendarDaysResource
{
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
}
