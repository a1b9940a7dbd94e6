/*
 * Resource type as returned, with its additional fields and optional group name.
 */
namespace Application.CaApplication.Resources.Queries;

public sealed record ResourceTypeResponse(
    int Id,
    string Name,
    List<AdditionalResourceDto> AdditionalFields,
    bool Locked,
    string? GroupName);
