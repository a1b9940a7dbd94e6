/*
 * MediatR request with no response, carrying user ids, a year and a priority defaulting to 3000.
 */
using MediatR;

namespace Application.CaApplication.CalendarDays.Commands.GenerateHolidays;

public class GenerateHolidaysCommand : IRequest
{
    public List<string> UserIds { get; set; } = new();
    public int Year { get; set; }
    public int Priority { get; set; } = 3000;
}
