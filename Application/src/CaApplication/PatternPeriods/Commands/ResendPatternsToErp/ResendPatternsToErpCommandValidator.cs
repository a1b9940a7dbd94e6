/*
 * Rejects a resend request unless both timestamps are greater than UnixTimestamp.Zero; whether
 * StartDate precedes EndDate is not checked.
 */
using Domain.Common;
using FluentValidation;

namespace Application.CaApplication.PatternPeriods.Commands.ResendPatternsToErp;

public class ResendPatternsToErpCommandValidator : AbstractValidator<ResendPatternsToErpCommand>
{
    public ResendPatternsToErpCommandValidator()
    {
        RuleFor(x => x.StartDate)
            .GreaterThan(UnixTimestamp.Zero)
            .WithMessage("Invalid start date");

        RuleFor(x => x.EndDate)
            .GreaterThan(UnixTimestamp.Zero)
            .WithMessage("Invalid end date");
    }
}
