/*
 * Immutable record pairing a group name with an application visibility type.
 */
using Domain.Enums;

namespace Application.Applications.Duplication;

public record ApplicationGroupVisibilityDuplicate
{
    public string GroupName { get; init; }
    public ApplicationVisibilityType Type { get; init; }
}
