namespace Infrastructure.Repositories;

/// <summary>
/// Names of the permissions that decide who may see, manage and accept the HR events of others;
/// the checks pass the member's name as the permission.
/// </summary>
public enum ERoles
{
    AllowEditAndDeleteEvents,
    AllowForceAcceptanceHrItemsAssignedAndSubordinates,
    AllowManageEventsAssignedAndSubordinates,
    AllowManageEventsAssignedAndSubordinatesHierarchically,
    AllowViewAllEventsFromOrganization
}
