namespace Domain;

/// <summary>
/// A group whose requests a deputy handles, for one user and optionally one request.
/// </summary>
public class UserApplicationDeputyGroup
{
    public int Id { get; set; }

    public string ApplicationUserId { get; set; }
    public ApplicationUser ApplicationUser { get; set; }

    public string UserId { get; set; }
    public ApplicationUser User { get; set; }

    public int GroupId { get; set; }
    public Group Group { get; set; }

    public int? UserApplicationId { get; set; }
    public UserApplication? UserApplication { get; set; }
}
