/*
 * Query for one resource log entry by LogId; the result is typed only as object.
 */
using Application.CaApplication.Common.Security;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Queries;

[PermissionGuard(PermissionQueryName = PermissionConsts.Ca.ResourceListRead)]
public sealed record GetResourceLogByIdQuery(
    int LogId) : IQuery<object>;
