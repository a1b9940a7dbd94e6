/*
 * Asks MediatR for one role by id, answered with a FindRoleDto.
 */
using MediatR;

namespace Application.CaApplication.ApplicationRoles.Queries.FindRole;

public sealed record FindRoleQuery(int RoleId) : IRequest<FindRoleDto>;
