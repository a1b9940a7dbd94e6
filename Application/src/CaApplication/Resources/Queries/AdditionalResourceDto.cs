namespace Application.CaApplication.Resources.Queries;

/// <summary>
/// An additional field defined on a resource type.
/// </summary>
public sealed record AdditionalResourceDto(int? Id, string Name);
