/*
 * Selects the unit an overtime balance query uses: work hours, holiday hours or days.
 */
namespace Application.CaApplication.Overtimes.Queries;

public enum GetUserOvertimeBalanceQueryType
{
    WorkHour,
    HolidayHour,
    FullDay,
}
