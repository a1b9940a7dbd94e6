namespace Application.CaApplication.Resources.Queries;

/// <summary>
/// The company's resource types, optionally filtered, with every group name of the company.
/// </summary>
public sealed record ResourceTypeGroupsResponse(
    List<string> Groups,
    List<ResourceTypeResponse> Types);
