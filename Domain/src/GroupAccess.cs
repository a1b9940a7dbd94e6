namespace Domain;

/// <summary>
/// Base of the links that give one group access to an item.
/// </summary>
public abstract class GroupAccess
{
    public int GroupId { get; init; }
    public Group Group { get; init; }
}
