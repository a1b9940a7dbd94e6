namespace Application.Controllers.Resources;

/// <summary>Month's planned and standard working time of a user (milliseconds), with the month's bounds.</summary>
public class WorkTimeStandartResource
{
    public bool Show { get; set; }
    public double Planned { get; set; }
    public double Standard { get; set; }
    public long StartDate { get; set; }
    public long EndDate { get; set; }
}
