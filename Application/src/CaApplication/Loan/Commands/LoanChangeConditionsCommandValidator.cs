/*
 * Validates the conditions-change command: the model must be present, and LoanDtoValidator
 * requires a loan returned periodically to have between 1 and 24 installments.
 */
using Domain.Dto;
using FluentValidation;

namespace Application.CaApplication.Loan.Commands;

public sealed class LoanChangeConditionsCommandValidator : AbstractValidator<LoanChangeConditionsCommand>
{
    public LoanChangeConditionsCommandValidator()
    {
        RuleFor(x => x.Model)
            .NotNull()
            .SetValidator(new LoanDtoValidator());
    }
}

public class LoanDtoValidator : AbstractValidator<LoanDto>
{
    public LoanDtoValidator()
    {
        // Only checked for ToBeReturnedPeriodically. For example, null, 0 and 25 fail while 1 and
        // 24 pass; other benefit types skip the rule entirely.
        RuleFor(x => x.InstallmentsAmount)
            .NotNull()
            .GreaterThan(0)
            .LessThanOrEqualTo(24)
            .When(x => x.TypeOfBenefit is Domain.Enums.TypeOfBenefitLoan.ToBeReturnedPeriodically);
    }
}
