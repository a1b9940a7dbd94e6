/*
 * MediatR request that carries only a user application id and is answered with a Result.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Loan.Commands
{
    public sealed record LoanToDecisionCommand(
        int UserApplicationId
    ) : IRequest<Result>;
}
