namespace Domain.ApplicationModel;

/// <summary>
/// Lets members of Group act across CrossGroup on one application.
/// </summary>
public class CrossAllowedApplicationGroup
{
    public int Id { get; set; }

    public int ApplicationId { get; set; }
    public Application Application { get; set; }

    public int GroupId { get; set; }
    public Group Group { get; set; }

    public int CrossGroupId { get; set; }
}
