namespace Domain;

/// <summary>
/// A one-time token sent by email that lets its holder act on one request.
/// </summary>
public class UserApplicationEmailToken
{
    public int Id { get; set; }
    public Guid Token { get; set; }

    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    public int? ApplicationEmailActivityId { get; set; }
    public ApplicationEmailActivity ApplicationEmailActivity { get; set; }
}
