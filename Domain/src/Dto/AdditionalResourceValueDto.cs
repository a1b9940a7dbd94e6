namespace Domain.Dto;

/// <summary>
/// A custom resource field with its value; a null Id stands for a field not saved yet.
/// </summary>
public record AdditionalResourceValueDto(int? Id, string Name, string Value, AdditionalResourceFieldRestrictions? Restrictions);
