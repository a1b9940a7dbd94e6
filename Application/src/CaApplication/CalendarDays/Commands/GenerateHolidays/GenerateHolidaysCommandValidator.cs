/*
 * Rejects a GenerateHolidaysCommand whose Priority is not positive, whose UserIds are empty, or
 * whose Year falls outside 1901–2099.
 */
using FluentValidation;

namespace Application.CaApplication.CalendarDays.Commands.GenerateHolidays;

public class GenerateHolidaysCommandValidator : AbstractValidator<GenerateHolidaysCommand>
{
    public GenerateHolidaysCommandValidator()
    {
        RuleFor(x => x.Priority)
            .GreaterThan(0).WithMessage("Priority mast be greater than 0.");

        RuleFor(x => x.UserIds)
            .NotEmpty().WithMessage("Empty userIds list.");

        // Both bounds are exclusive, so 1900 and 2100 themselves fail.
        RuleFor(x => x.Year)
            .GreaterThan(1900).WithMessage("Year must be greater than 1900")
            .LessThan(2100).WithMessage("Year must be less than 2100");
    }
}
