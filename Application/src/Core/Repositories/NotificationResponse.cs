namespace Application.Core.Repositories;

/// <summary>
/// Whether a notification went out, and over which channel.
/// </summary>
public class NotificationResponse
{
    public bool Successfully { get; set; }
    public NotificationResponseType Type { get; set; }
}
