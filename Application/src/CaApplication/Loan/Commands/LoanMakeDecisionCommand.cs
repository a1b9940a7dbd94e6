/*
 * MediatR request that carries a user application id and a true/false decision, and is answered
 * with a Result.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Loan.Commands
{
    public sealed record LoanMakeDecisionCommand(
        int UserApplicationId,
        bool Decision
    ) : IRequest<Result>;
}
