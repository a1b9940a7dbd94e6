using Domain.Common;

namespace Application.Core.Models;

/// <summary>
/// A line of the schedule export; EpGuId maps the ERP's answer back to the assignment sent.
/// </summary>
public abstract class WorkTimePatternErp(string epGuId)
{
    public string EpGuId { get; set; } = epGuId;
    public int EmployeeId { get; set; }
    public int Priority { get; set; }
    public bool Status { get; set; }
    public string? Error { get; set; }
    public int? InstanceId { get; set; }
    public UnixTimestamp CreatedTime { get; set; }
}
