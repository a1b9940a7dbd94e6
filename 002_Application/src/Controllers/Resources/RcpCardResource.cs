namespace Application.Controllers.Resources;

/// <summary>Today's entry/exit of the caller for the time-clock card; IsFake marks a placeholder row.</summary>
public class RcpCardResource
{
    public int Id { get; set; }
    public DateTime? Start { get; set; }
    public DateTime? End { get; set; }
    public bool IsFake { get; set; }
}
