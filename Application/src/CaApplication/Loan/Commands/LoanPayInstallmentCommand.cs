/*
 * Command message that carries a user application id and the decimal amount of an installment to
 * pay.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Commands
{
    public sealed record LoanPayInstallmentCommand(
        int UserApplicationId,
        decimal Amount
    ) : ICommand;
}
