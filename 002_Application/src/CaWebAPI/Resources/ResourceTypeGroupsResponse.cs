namespace Application.CaWebAPI.Resources;

public sealed record ResourceTypeGroupsResponse(List<string> Groups, List<ResourceTypeResponse> Data);
