namespace Domain.Dto;

/// <summary>
/// Who may see a custom resource field besides the managers: the holder and one role.
/// </summary>
public record AdditionalResourceFieldRestrictions(bool ShowToOwner, int? PermittedRoleId);
