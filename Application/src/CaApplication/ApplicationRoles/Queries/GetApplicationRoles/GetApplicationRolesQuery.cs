/*
 * Parameterless query whose handler returns a list of ApplicationRoleResource items.
 */
using Application.Controllers.Resources;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationRoles.Queries.GetApplicationRoles;

public sealed record GetApplicationRolesQuery : IQuery<List<ApplicationRoleResource>>;
