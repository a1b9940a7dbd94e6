namespace Domain;

/// <summary>
/// One step of an application's acceptance queue; Order places the step within the queue.
/// </summary>
public class ApplicationAcceptanceQueue
{
    public int Id { get; set; }
    public int ApplicationId { get; set; }
    public Application Application { get; set; }
    public ApplicationAcceptanceType Type { get; set; }
    public short Order { get; set; }
}
