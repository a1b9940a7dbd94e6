namespace Application.CaApplication.Resources.DTO;

/// <summary>
/// A resource read by id, as the resource service returns it.
/// </summary>
public sealed record ResourceQueryResult(ResourceViewModelQueryResult ResourceViewModel);
