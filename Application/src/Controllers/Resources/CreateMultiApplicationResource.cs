/*
 * Defines the shapes used to create an application for several users at once. The request carries
 * user ids, an application id, a date range with start and end times as strings, and a period.
 * MultiApplicationPartial collects each user's check results and conflicting dates, and
 * MultiApplicationResponse reports a per-user outcome with flags. CalculatedPlannedDaysResponse
 * returns planned days and a formatted balance over an optional date range.
 */
using Domain;
using Domain.Common;

namespace Application.Controllers.Resources;

public class CreateMultiApplicationResource
{
    public string[] UserIds { get; set; }

    public int ApplicationId { get; set; }

    public UnixTimestamp StartDate { get; set; }

    public UnixTimestamp EndDate { get; set; }

    public string StartTime { get; set; }

    public string EndTime { get; set; }

    public PeriodApplicationModel Period { get; set; }
}

public class MultiApplicationPartial
{
    public string UserId { get; set; }
    public string EnsureCanCreate { get; set; }
    /// <summary>
    /// Nullable number here, while the response exposes CalculateBalance only as a bool.
    /// </summary>
    public double? CalculateBalance { get; set; }

    /// <summary>
    /// Starts as an empty list, so conflicts can be added without a null check.
    /// </summary>
    public List<ApplicationConflictItem> ConflictedDates { get; set; } = new List<ApplicationConflictItem>();

    public MultiApplicationPartial(string userId)
    {
        UserId = userId;
    }
}

public class MultiApplicationResponse
{
    public MultiApplicationResponse(string userId, string ensureCanCreate)
    {
        UserId = userId;
        EnsureCanCreate = ensureCanCreate;
    }

    public string UserId { get; set; }

    public DateOnly StartDate { get; set; }

    public DateOnly EndDate { get; set; }

    public string EnsureCanCreate { get; set; }

    public bool CalculateBalance { get; set; }

    public bool ConflictedDays { get; set; }
}

public class CalculatedPlannedDaysResponse
{
    public double PlannedDays { get; set; }
    public string VacationBalance { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
