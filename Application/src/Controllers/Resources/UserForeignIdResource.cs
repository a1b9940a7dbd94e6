namespace Application.Controllers.Resources;

/// <summary>
/// A user's id in another system for one company, as sent to the client.
/// </summary>
public class UserForeignIdResource
{
    public int Id { get; set; }

    public int ForeignId { get; set; }

    public string CompanyId { get; set; }

    public string CompanyName { get; set; }

    public string UserId { get; set; }
}
