/*
 * Filters collections of work-time entries down to one company, a set of users and a day or month
 * window. The single-user overload wraps its id in a list and defers to the multi-user version.
 * Results are lazy LINQ queries, so they run each time they are enumerated.
 */
using Domain;
using Domain.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Repositories.Calendar
{
    public static class WorkTimeCacheModelExtensions
    {
        public static IEnumerable<WorkTimeCacheModel> GetForOneDay(this IEnumerable<WorkTimeCacheModel> list, Guid companyId, DateTime dateTime, ICollection<string> userIds)
        {
            // Times before 06:00 belong to the previous working day, so 03:30 on the 10th selects
            // entries dated the 9th. This lets night-shift entries stay with the day they started.
            if (dateTime.Hour < 6)
                dateTime = dateTime.AddDays(-1);

            DateTime date = dateTime.Date;

            return list
                .Where(c => c.CompanyId == companyId
                            && c.Date.Date == date)
                .Where(c => userIds.Contains(c.UserId));
        }

        public static IEnumerable<WorkTimeCacheModel> GetForOneDay(
            this IEnumerable<WorkTimeCacheModel> list,
            Guid companyId,
            DateTime dateTime,
            string userId)
        {
            return GetForOneDay(list, companyId, dateTime, new List<string> { userId });
        }

        public static IEnumerable<WorkTimeCacheModel> GetForOneMonth(this IEnumerable<WorkTimeCacheModel> list, Guid companyId, ICollection<string> userIds, int year, int month, int? day = null, bool includeAdditionalWeek = false)
        {
            var monthStart = new DateTime(year, month, 1);

            // End of the window is the last minute of the month; for March that is 31 March 23:59.
            var monthEnd = monthStart
                .AddMonths(1)
                .AddMinutes(-1);

            // Widens the window by seven days on each side, for calendar views that show
            // neighbouring weeks.
            if (includeAdditionalWeek)
            {
                monthStart = monthStart.AddDays(-7);
                monthEnd = monthEnd.AddDays(7);
            }

            return list
                .Where(a => a.CompanyId == companyId && userIds.Contains(a.UserId))
                .Where(c => (day == null
                             || c.Date.Day == day && c.Date.Month == month && c.Date.Year == year)
                            && c.Date.Between(monthStart, monthEnd)
                                
                );
        }
    }
}
