/*
 * Validates the grouped query: ManagerId fails on null or its type's default value, and StartDate
 * must not be null.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployeesGroupedByDepartment;

public sealed class GetBonusWorkflowEmployeesGroupedByDepartmentQueryValidator : AbstractValidator<GetBonusWorkflowEmployeesGroupedByDepartmentQuery>
{
    public GetBonusWorkflowEmployeesGroupedByDepartmentQueryValidator()
    {
        RuleFor(x => x.ManagerId).NotEmpty();
        RuleFor(x => x.StartDate).NotNull();
    }
}
