using MediatR;
using System.ComponentModel.DataAnnotations;

namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDay;

/// <summary>
/// Request for one calendar day of one user; both values arrive as nullable strings.
/// </summary>
public record GetCalendarDayQuery : IRequest<CalendarDayBrief>
{
    /// <summary>
    /// Calendar day, in "yyyy-MM-dd" format.
    /// </summary>
    [Display(Name = "Dzień")]
    public string? Day { get; set; }

    /// <summary>
    /// User Id (Guid string).
    /// </summary>
    [Display(Name = "Id użytkownika")]
    public string? UserId { get; set; }
}
