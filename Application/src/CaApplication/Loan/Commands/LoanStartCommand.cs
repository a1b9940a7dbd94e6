/*
 * Command message that carries only the user application id of the loan to start.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Commands
{
    public sealed record LoanStartCommand(
        int UserApplicationId
    ) : ICommand;
}
