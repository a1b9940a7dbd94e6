/*
 * A MediatR request that takes an application id and is answered with a collection of integers.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.ApplicationHideAccountingRoles.Queries.GetApplicationHideAccountingRoles
{
    public record GetApplicationHideAccountingRolesQuery(int ApplicationId) : IRequest<ICollection<int>>;
}
