namespace Application.CaWebAPI.Resources;

public sealed record ResourceTypeResponse(int Id, string Name, List<AdditionalResourceDto> AdditionalResourceFields, bool Locked, string? GroupName);
