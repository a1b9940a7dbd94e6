/*
 * Query for one resource by integer Id, answered with a ResourceViewModel.
 */
using Application.CaApplication.Common.Security;
using Application.CaApplication.Resources.DTO;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

/// <summary>
/// OwnerId may be omitted by callers, since it defaults to null.
/// </summary>
[PermissionGuard(PermissionQueryName = PermissionConsts.Ca.ResourceListRead)]
public sealed record GetResourceByIdQuery(
    int Id,
    string OwnerId = null) : IQuery<ResourceViewModel>;
