/*
 * Returns a user's CalendarDay for a company and date by handing a named-argument dictionary to
 * the injected data provider.
 */
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Domain;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace Infrastructure.Services;

internal sealed class ScheduleService : IScheduleService
{
    /// <summary>
    /// A single dictionary with fixed keys is kept per instance and reused by every Get call.
    /// </summary>
    private readonly Dictionary<string, object> _arguments = new()
    {
        { "CompanyId", null! },
        { "Day", null! },
        { "UserId", null! }
    };

    private readonly IDataProvider<CalendarDay> _dataProvider;

    public ScheduleService(IDataProvider<CalendarDay> dataProvider)
    {
        _dataProvider = dataProvider;
    }

    public async Task<CalendarDay> Get(Guid companyId, DateTime day, string userId)
    {
        // Each call overwrites all three values before Find, so the entries hold the latest call's
        // arguments.
        _arguments["CompanyId"] = companyId;
        _arguments["Day"] = day;
        _arguments["UserId"] = userId;

        return await _dataProvider.Find(_arguments);
    }
}
