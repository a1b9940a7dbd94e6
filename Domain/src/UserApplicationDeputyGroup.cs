using Microsoft.EntityFrameworkCore;

namespace Domain;

/// <summary>
/// A group whose members may stand in as deputy on one request.
/// </summary>
[PrimaryKey(nameof(UserApplicationId), nameof(GroupId))]
public class UserApplicationDeputyGroup
{
    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    public int GroupId { get; set; }
    public Group Group { get; set; }
}
