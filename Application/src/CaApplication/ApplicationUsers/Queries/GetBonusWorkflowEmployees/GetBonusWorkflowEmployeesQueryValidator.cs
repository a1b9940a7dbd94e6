/*
 * Requires a non-empty ManagerId and a non-null StartDate, which both bonus workflow handlers read
 * without further checks.
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;

public sealed class GetBonusWorkflowEmployeesQueryValidator : AbstractValidator<GetBonusWorkflowEmployeesQuery>
{
    public GetBonusWorkflowEmployeesQueryValidator()
    {
        RuleFor(x => x.ManagerId).NotEmpty();
        RuleFor(x => x.StartDate).NotNull();
    }
}
