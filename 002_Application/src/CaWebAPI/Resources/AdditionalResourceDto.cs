namespace Application.CaWebAPI.Resources;

public sealed record AdditionalResourceDto(int? Id, string Name);
