namespace Application.Core.Models.Dto;

/// <summary>
/// Where a request created from a work time is validated: by the manager, or by the user within
/// the definition's SLA.
/// </summary>
public enum ValidatorDestination
{
    Manager,
    User
}
