/*
 * Helpers over lists of work-time entries: ordering, total worked time and whether a time of day
 * falls within any entry. They rely on GetTime, GetEntranceTime and GetExitTime, so open entries
 * follow those methods' rules.
 */
using Application.Controllers.Resources;
using Domain.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Repositories.Calendar
{
    public static class WorkTimeExtensions
    {
        public static List<WorkTimeCacheModel> Order(this IEnumerable<WorkTimeCacheModel> list)
        {
            // Nullable ordering puts entries with no entrance, then no exit, first.
            return list.OrderBy(c => c.Entrance).ThenBy(c => c.Exit).ToList();
        }

        public static TimeSpan CalculateWorkTime(this IEnumerable<WorkTimeCacheModel> list)
        {
            TimeSpan workTimeSpan = TimeSpan.Zero;

            foreach (var workTime in list)
            {
                // An entry opened today with no exit counts up to the current time. An open entry
                // from another day adds zero through GetTime.
                if (workTime.Entrance != null && workTime.Entrance.Value.Date == DateTime.Today && workTime.Exit == null)
                {
                    workTimeSpan += DateTime.Now.TimeOfDay - workTime.Entrance.Value.TimeOfDay;
                }
                else
                {
                    workTimeSpan += workTime.GetTime();
                }

            }

            return workTimeSpan;
        }

        public static bool InTime(this IEnumerable<WorkTimeCacheModel> list, TimeSpan time)
        {
            foreach (var workTime in list)
            {
                var entrance = workTime.GetEntranceTime();
                var exit = workTime.GetExitTime();
                // An entry matches from one minute after its entrance up to and including its
                // exit. For 22:00–06:00 the exit is 30:00, so 23:00 matches and 22:00:30 does not.
                // An open exit counts as unbounded.
                if (entrance.Add(TimeSpan.FromMinutes(1)) <= time && exit >= time)
                    return true;
            }

            return false;
        }
    }
}
