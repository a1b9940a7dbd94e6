namespace Domain.Common;

/// <summary>
/// An HR element id with the id of its parent element; ElementId 0 means that none is configured.
/// </summary>
public record ElementParentPair
{
    public int ElementId { get; init; }
    public int? ElementParentId { get; init; }
}
