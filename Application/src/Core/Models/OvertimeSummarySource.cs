/*
 * Sources for overtime summaries with explicit values 0 to 2, so stored numbers stay stable if the
 * members are reordered.
 */
namespace Application.Core.Models;

public enum OvertimeSummarySource
{
    HoursFromWorkdays = 0,
    HoursFromHolidays = 1,
    DaysFromHolidays = 2,
}
