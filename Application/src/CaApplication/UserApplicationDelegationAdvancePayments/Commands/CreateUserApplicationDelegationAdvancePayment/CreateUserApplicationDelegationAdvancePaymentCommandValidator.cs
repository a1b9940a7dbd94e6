/*
 * Rejects create commands whose amount or application id is not above zero, or whose date is empty
 * or not in yyyy-MM-dd form.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;

public class CreateUserApplicationDelegationAdvancePaymentCommandValidator : AbstractValidator<CreateUserApplicationDelegationAdvancePaymentCommand>
{
    public CreateUserApplicationDelegationAdvancePaymentCommandValidator()
    {
        RuleFor(x => x.DelegationAdvancePayment).GreaterThan(0).WithMessage("Invalid advance payment");
        RuleFor(x => x.UserApplicationId).GreaterThan(0).WithMessage("Invalid user application id");
        RuleFor(x => x.Date).NotEmpty().Must(BeAValidDate).WithMessage("Invalid date.");
    }

    /// <summary>
    /// Uses the same ToDateTime parse as the handler, so a date that passes here unwraps there
    /// without failing.
    /// </summary>
    private bool BeAValidDate(string? value)
    {
        return value.ToDateTime("yyyy-MM-dd") is not null;
    }
}
