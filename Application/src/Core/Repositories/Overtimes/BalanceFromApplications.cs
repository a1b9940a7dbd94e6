/*
 * Collects time from applications in a UserBalanceCalculator created with the instance, then, for
 * one calendar day, gives it the schedule and every closed work-time row and returns the
 * application balance. AddBalance and GetBalance use that same calculator, so applications are
 * registered on the object that GetBalance later sets up and reads.
 */
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Domain;
using System;
using System.Collections.Generic;

namespace Application.Core.Repositories.Overtimes
{
    public class BalanceFromApplications
    {
        private readonly UserBalanceCalculator _balanceCalculator = new UserBalanceCalculator();

        public int DaysCollected { get; set; }

        public double HoursCollected { get; set; }

        public double HolidayHoursCollected { get; set; }

        public void AddBalance(DateTime start, DateTime end, TimeSpan balance, bool optional)
        {
            _balanceCalculator.AddBalanceFromApplication(start, end, balance, optional);
        }

        public double GetBalance(CalendarDay calendarDay, TimeSpan scheduleWorkHours, List<WorkTimeCacheModel> workTimes)
        {
            _balanceCalculator.SetSchedule(calendarDay);

            foreach (var worktime in workTimes)
            {
                if (worktime.ClosedRow())
                {
                    _balanceCalculator.AddBalanceFromWorkTimes(worktime.Entrance.Value, worktime.Exit.Value);
                }
            }

            // The TimeSpan is returned as TotalMilliseconds, so a balance of 1.5 hours comes out
            // as 5400000.
            return _balanceCalculator.GetBalanceFromApplications().TotalMilliseconds;
        }
    }
}
