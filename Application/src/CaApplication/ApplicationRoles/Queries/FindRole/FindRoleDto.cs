/*
 * Holds a role's numeric id and its name as a query result.
 */
namespace Application.CaApplication.ApplicationRoles.Queries.FindRole;

public sealed record FindRoleDto(int Id, string Name);
