namespace Application.Controllers.Requests;

/// <summary>Request filed from the calendar for the caller.</summary>
public class UserApplicationRequest
{
    public int ApplicationId { get; set; }
    public int WorkTimeTypeId { get; set; }
    public DateTime DateStart { get; set; }
    public DateTime? DateEnd { get; set; }
    public TimeSpan? DailyStartTime { get; set; }
    public TimeSpan? DailyEndTime { get; set; }
    public int HourStart { get; set; }
    public int HourEnd { get; set; }
    public int Day { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    public int? AttendanceType { get; set; }
    public decimal Duration { get; set; }
    public string? Description { get; set; }
    public bool IsHourApplication { get; set; }
    public bool NotificationEnabled { get; set; }
    public string? RequestedTime { get; set; }
    public bool CompanyApplication { get; set; }
    public Dictionary<string, dynamic> Data { get; set; } = new();
    public List<Guid> FileAttachmentId { get; set; } = new();
}
