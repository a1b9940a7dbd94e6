/*
 * MediatR request for a string, keyed by company id and user id.
 */
using MediatR;
using System;

namespace Application.CaApplication.HrComponentValues.Queries
{
    public sealed record GetContactElementsQuery(Guid CompanyId, string UserId) : IRequest<string>
    {
    }
}
