/*
 * Asks MediatR for calendar day names between two Unix timestamps, with a ShowDisabled flag,
 * answered with a collection of CalendarDayNameBrief.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDayNames;

public record GetCalendarDayNamesQuery : IRequest<ICollection<CalendarDayNameBrief>>
{
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public bool ShowDisabled { get; set; }
}
