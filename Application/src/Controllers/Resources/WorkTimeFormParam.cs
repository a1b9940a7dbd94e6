using Domain.Common;

namespace Application.Controllers.Resources;

/// <summary>
/// Opens the work time form for an existing work time, or for a new one of a user on a day.
/// </summary>
public class WorkTimeFormParam
{
    public int? WorkTimeId { get; set; }

    public string UserId { get; set; }

    public UnixTimestamp? Date { get; set; }
}
