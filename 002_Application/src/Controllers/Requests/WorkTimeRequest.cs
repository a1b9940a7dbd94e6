namespace Application.Controllers.Requests;

/// <summary>Edit of one work time entry (by its Guid) and of the request tied to it.</summary>
public class WorkTimeRequest
{
    public Guid Guid { get; set; }
    public int? WorkTimeTypeId { get; set; }
    public int ApplicationId { get; set; }
}
