/*
 * Query for a resource image's raw bytes by ImageId, also inheriting ResourceApplicationOperation.
 */
using Application.CaApplication.Common.Security;
using Domain.Abstractions;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

/// <summary>
/// Guarded by the same ResourceListRead permission as GetResourceByIdQuery.
/// </summary>
[PermissionGuard(PermissionQueryName = PermissionConsts.Ca.ResourceListRead)]
public record GetResourceImageQuery(
    int ImageId) : ResourceApplicationOperation, IQuery<byte[]>;
