using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployeesGroupedByDepartment;

/// <summary>Request model for getting bonus workflow employees grouped by department</summary>
public sealed record GetBonusWorkflowEmployeesGroupedByDepartmentQuery(
    string ManagerId,
    int ApplicationId,
    UnixTimestamp? StartDate,
    Guid CompanyId,
    bool Prune = true) : IQuery<BonusEmployeesByDepartmentResource>;
