/*
 * Validates the time-shortage command's date range: EndDate must not precede StartDate and must be
 * strictly earlier than yesterday by the injected clock.
 */
using Domain.Abstractions;
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.Overtimes.Commands.TimeShortage;

public sealed class GenerateTimeShortageOvertimeUserApplicationCommandValidator :
    AbstractValidator<GenerateTimeShortageOvertimeUserApplicationCommand>
{
    public GenerateTimeShortageOvertimeUserApplicationCommandValidator(IDateTime dateTime)
    {
        RuleFor(x => x.EndDate)
            .GreaterThanOrEqualTo(x => x.StartDate).WithMessage("End date must be greater or equal to start date")
            .LessThan(dateTime.Today.ToDateOnly().AddDays(-1))
            .WithMessage(
                "End date must be less then yesterday. (Minimum 2 days away from today to generate overtime collect application)");
    }
}
