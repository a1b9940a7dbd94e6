/*
 * Checks a change-schedules command before it is handled. It requires at least one user-date
 * entry, and each entry must have a user id and dates. Start and end time must be given together,
 * and each break's billable work time must fall within a maximum computed from that break's start
 * and end.
 */
namespace Application.CaApplication.PatternPeriods.Commands;

using FluentValidation;
using Domain.Helpers;

/// <summary>
/// Validator for Change Schedules command
/// </summary>
public sealed class ChangeSchedulesCommandValidator : AbstractValidator<ChangeSchedulesCommand>
{
    public ChangeSchedulesCommandValidator()
    {
        RuleFor(x => x.UserDates)
            .NotEmpty()
            .WithMessage("User dates cannot be empty");

        RuleForEach(x => x.UserDates).ChildRules(c =>
        {
            c.RuleFor(x => x.UserId)
                .NotEmpty()
                .WithMessage("UserId is required");

            c.RuleFor(x => x.Dates)
                .NotEmpty()
                .WithMessage("Dates cannot be empty");
            
        });
        
        // When checks TimeDefinition for null first, so the property chain is only read when a
        // definition exists.
        RuleFor(x => x.TimeDefinition.EndTime)
            .NotNull()
            .When(x => x.TimeDefinition != null && x.TimeDefinition.StartTime.HasValue)
            .WithMessage("EndTime is required when StartTime is provided");

        RuleFor(x => x.TimeDefinition.StartTime)
            .NotNull()
            .When(x => x.TimeDefinition != null && x.TimeDefinition.EndTime.HasValue)
            .WithMessage("StartTime is required when EndTime is provided");
        
        RuleFor(x => x.TimeDefinition)
            .Custom((timeDefinition, context) =>
            {
                // A missing definition or break list is not a failure; there is simply nothing to
                // check.
                if (timeDefinition?.Breaks == null)
                    return;

                foreach (var breakDefinition in timeDefinition.Breaks)
                {
                    var maxWorkTime = DateTimeExtensions.CalculateWorkTime(
                        breakDefinition.BreakStart.ToTimeSpan(),
                        breakDefinition.BreakEnd.ToTimeSpan());

                    // Both bounds are inclusive, so zero or exactly the computed maximum passes.
                    if (breakDefinition.WorkTime < TimeSpan.Zero || breakDefinition.WorkTime > maxWorkTime)
                    {
                        // One failure is reported under "Breaks" for each break that is out of
                        // range.
                        context.AddFailure(
                            "Breaks",
                            $"Break billable WorkTime ({breakDefinition.WorkTime}) must be between 0 and the break duration ({maxWorkTime}).");
                    }
                }
            });
    }
}
