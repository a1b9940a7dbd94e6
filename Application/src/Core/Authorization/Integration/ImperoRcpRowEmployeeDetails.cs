/*
 * Employee attached to an access-control row: id, names, staff number and optional group.
 */
namespace Application.Core.Authorization.Integration;

public record ImperoRcpRowEmployeeDetails(
    Guid Id,
    string FirstName,
    string LastName,
    string AdditionalStaffNumber,
    Guid? GroupId,
    string GroupName
)
{
}
