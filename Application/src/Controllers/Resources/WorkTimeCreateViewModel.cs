using Application.Core.Solid.WorkTimeSchedule;
using Domain;
using Domain.Common;

namespace Application.Controllers.Resources;

/// <summary>
/// A work time entered in the calendar for one or more users: the day, entrance and exit as Unix
/// milliseconds, the place it was entered from and the schedule elements it is booked to.
/// </summary>
public class WorkTimeCreateViewModel
{
    public UnixTimestamp Date { get; set; }

    public UnixTimestamp? Entrance { get; set; }

    public UnixTimestamp? Exit { get; set; }

    public WorkTimeType TimeType { get; set; }

    public List<string> UserIds { get; set; } = [];

    public double? Latitude { get; set; }

    public double? Longitude { get; set; }

    public ICollection<WorkTimeScheduleCreateModel> WorkTimeScheduleElements { get; set; } = [];
}
