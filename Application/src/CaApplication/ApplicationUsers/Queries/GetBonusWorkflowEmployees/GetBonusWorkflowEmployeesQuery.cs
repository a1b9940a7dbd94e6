/*
 * Query message, answered with a list of BonusWorkflowEmployeeResource, that carries manager,
 * application and company identifiers and an optional start date.
 */
using System;
using System.Collections.Generic;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees
{
    /// <summary>
    /// A positional record, so two queries are equal when all four values match.
    /// </summary>
    public sealed record GetBonusWorkflowEmployeesQuery(
        string ManagerId,
        int ApplicationId,
        UnixTimestamp? StartDate,
        Guid CompanyId) : IQuery<List<BonusWorkflowEmployeeResource>>;
}
