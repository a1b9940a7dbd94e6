/*
 * Serves calendar days by passing the arguments of Find to the calendar day service. All three
 * keys must be present, and each value is cast to the type that service expects.
 */
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.Cache;
using Domain;

namespace Infrastructure.DataProviders;

internal sealed class ScheduleDataProvider : IDataProvider<CalendarDay>
{
    private readonly ICalendarDayService _calendarDayService;
    /// <summary>
    /// The key names are matched exactly, including case.
    /// </summary>
    private readonly string[] _requiredFindKeyArgs = ["CompanyId", "Day", "UserId"];

    public ScheduleDataProvider(ICalendarDayService calendarDayService)
    {
        _calendarDayService = calendarDayService;
    }


    public IEnumerable<CalendarDay> GetAll()
    {
        throw new NotImplementedException();
    }

    public async Task<CalendarDay> Find(Dictionary<string, object> args)
    {
        // A single missing key fails the whole call before any cast or service call is made.
        foreach (var requiredFindKeyArg in _requiredFindKeyArgs)
        {
            if (!args.ContainsKey(requiredFindKeyArg))
                throw new InvalidDataProviderArguments();
        }

        // These are direct casts, so a value of the wrong type, such as a string company id,
        // throws InvalidCastException.
        var companyId = (Guid)args["CompanyId"];
        var day = (DateTime)args["Day"];
        var userId = (string)args["UserId"];

        return await _calendarDayService.Get(day, userId, companyId);
    }
}
