/*
 * Defines a MediatR request carrying a user id, a company id and string component values, answered
 * with a list of component values.
 */
using Application.CaApplication.Common.Interfaces;
using Domain.ToRemove;
using MediatR;
using System;
using System.Collections.Generic;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification
{
    /// <summary>
    /// Record equality compares Resources by list reference, not by list contents.
    /// </summary>
    public record GetColorForHrComponentDataQuery(string UserId, List<ComponentValue<string>> Resources, Guid CompanyId) : IRequest<List<ComponentValue<string>>>, ISecureLoggingBehaviour;
}
