/*
 * Rejects commands whose UserId is empty, whose Day is not a year-month-day date, or whose
 * StartTime or EndTime does not parse as a TimeSpan.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.CalendarDays.Commands.ChangeCalendarDayHours;

public class ChangeCalendarDayHoursCommandValidator : AbstractValidator<ChangeCalendarDayHoursCommand>
{
    public ChangeCalendarDayHoursCommandValidator()
    {
        RuleFor(x => x.UserId)
            .NotEmpty().WithMessage("UserId cannot be empty");
        RuleFor(x => x.Day)
            .Must(BeAValidDate).WithMessage("Invalid Day format");

        RuleFor(x => x.StartTime)
            .Must(BeAValidTime).WithMessage("Invalid StartTime format");

        RuleFor(x => x.EndTime)
            .Must(BeAValidTime).WithMessage("Invalid EndTime format");
    }

    private bool BeAValidTime(string time)
    {
        // TimeSpan.TryParse accepts forms such as 08:30 and 8:30:00, and also a bare integer such
        // as 8, which it reads as days.
        return TimeSpan.TryParse(time, out _);
    }

    private bool BeAValidDate(string value)
    {
        // Use DateTimeExtensions to convert a string to a nullable DateTime
        DateTime? convertedDate = value.ToDateTime("yyyy-MM-dd");

        // Check if conversion was successful
        return convertedDate.HasValue;
    }
}
