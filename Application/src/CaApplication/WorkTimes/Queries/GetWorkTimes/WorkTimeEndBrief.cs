using Application.CaApplication.UserApplications.Queries.GetUserApplications;
using Application.Core.Repositories.Calendar;
using Domain;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimes;

/// <param name="Day">The first created Process DateTime and the Calendar start time</param>
/// <param name="Schedule">The day schedule from calendar</param>
/// <param name="ApplicationBrief">The brief of application</param>
/// <param name="RcpData">The rcp data from calendar or request</param>
/// <param name="TimeToWork">Total time without added process</param>
public record WorkTimeEndBrief(
DateTime Day,
CalendarDay Schedule,
UserApplicationBrief ApplicationBrief,
List<WorkTimeCacheModel> RcpData,
TimeSpan TimeToWork
);
