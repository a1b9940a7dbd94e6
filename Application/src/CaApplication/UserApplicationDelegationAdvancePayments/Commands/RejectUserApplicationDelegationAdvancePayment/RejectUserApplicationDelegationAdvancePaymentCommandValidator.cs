/*
 * Accepts a reject command only when its Id is above zero; Note is not checked, so an empty or
 * null note passes.
 */
using FluentValidation;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.RejectUserApplicationDelegationAdvancePayment;

public class RejectUserApplicationDelegationAdvancePaymentCommandValidator : AbstractValidator<RejectUserApplicationDelegationAdvancePaymentCommand>
{
    public RejectUserApplicationDelegationAdvancePaymentCommandValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid id");
    }
}
