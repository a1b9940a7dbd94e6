/*
 * One work-time entry for a user and company on a given Date. Entrance and Exit may be missing,
 * and the class keeps their original and previous values, GPS points and devices at each end, ERP
 * state and linked change history and applications. Its methods set change flags and the
 * LastModified stamp, test overlap with other spans, and turn entrance and exit into times of day
 * that account for midnight crossings. It also gives durations, intervals, display text and Polish
 * type labels. An entry counts as closed only when both Entrance and Exit are set; open ends are
 * widened to a day or to DateTime.MinValue and MaxValue, depending on the method.
 */
using Application.CaApplication.TimeEvents;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Dto;
using Domain.Helpers;
using Domain.WorkTimes;
using System;
using System.Collections.Generic;

namespace Application.Core.Repositories.Calendar
{
    public class WorkTimeCacheModel : ICalendarEventConflict, IUserTimeEvent, IInterval<DateTime>
    {
        public int Id { get; set; }
        public double? StartLatitude { get; set; }
        public double? StartLongitude { get; set; }
        public double? EndLatitude { get; set; }
        public double? EndLongitude { get; set; }
        public WorkTimeType TimeType { get; set; }
        public DateTime Date { get; set; }
        public DateTime? Entrance { get; set; }
        public DateTime? EntranceOriginal { get; set; }
        public bool LocalEntranceChanged { get; set; }
        public DateTime? LocalPreviousEntrance { get; set; }
        public DateTime? Exit { get; set; }
        public DateTime? ExitOriginal { get; set; }
        public bool LocalExitChanged { get; set; }
        public DateTime? LocalPreviousExit { get; set; }
        public DateTime? LastModified { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Has a private setter, and nothing in this class assigns it.
        /// </summary>
        public bool RecalculateApplications { get; private set; }
        public string UserId { get; set; }
        public Guid CompanyId { get; set; }
        public WorkTimeOrigin Origin { get; set; }
        public bool SynchronizedWithErp { get; set; }
        public WorkTimeChangeHistoryOrigin ChangeOrigin { get; set; }
        public ErpStatus NightExportStatus { get; set; }
        public string StartDeviceId { get; set; }
        public string StartDeviceName { get; set; }
        public string EndDeviceId { get; set; }
        public string EndDeviceName { get; set; }
        public bool NightHoursUpdated { get; set; }
        public bool ExitDuringBreak { get; set; }
        public ICollection<WorkTimeChangeHistoryCacheModel> ChangeHistories { get; set; }
        public ICollection<WorkTimeChangeApplicationCacheModel> Applications { get; set; }

        /// <summary>
        /// Both collections start empty, so code that adds history or applications never meets null
        /// after construction.
        /// </summary>
        public WorkTimeCacheModel()
        {
            ChangeHistories = new List<WorkTimeChangeHistoryCacheModel>();
            Applications = new List<WorkTimeChangeApplicationCacheModel>();
        }


        

        /// <summary>
        /// Marks night hours as recalculated and queues them with the given export status,
        /// OczekiwanieNaWysylke by default. LastModified is set to local time.
        /// </summary>
        public void UpdateNightHours(ErpStatus status = ErpStatus.OczekiwanieNaWysylke)
        {
            NightHoursUpdated = true;
            NightExportStatus = status;
            LastModified = DateTime.Now;
        }

        /// <summary>
        /// Copies only the identity, day and the two times. Type, coordinates, history and
        /// applications are not carried over.
        /// </summary>
        public WorkTimeShortModel ToShortModel()
        {
            return new WorkTimeShortModel
            {
                Id = Id,
                StartDate = Entrance,
                EndDate = Exit,
                CompanyId = CompanyId,
                Day = Date,
                UserId = UserId,
            };
        }

        /// <summary>
        /// Same fields as ToShortModel plus TimeType, so the domain object keeps the entry's type.
        /// </summary>
        public WorkTime ToDomain()
        {
            return new WorkTime()
            {
                Id = Id,
                StartDate = Entrance,
                EndDate = Exit,
                CompanyId = CompanyId,
                Day = Date,
                UserId = UserId,
                TimeType = TimeType
            };
        }

        /// <summary>
        /// Saves the current exit in LocalPreviousExit before overwriting it and raises
        /// LocalExitChanged. A null exit reopens the entry. The default origin is Erp, so other
        /// callers must pass their own origin.
        /// </summary>
        public void UpdateExit(DateTime? exit, WorkTimeChangeHistoryOrigin changeOrigin = WorkTimeChangeHistoryOrigin.Erp)
        {
            LocalPreviousExit = Exit;
            Exit = exit;
            LocalExitChanged = true;
            ChangeOrigin = changeOrigin;

            UpdateLastModified();
        }

        public void UpdateLastModified()
        {
            LastModified = DateTime.Now;
        }

        public bool IsPresenceWorkType()
        {
            return TimeType.IsPresenceWorkType();
        }



        /// <summary>
        /// Overlap test against another span. Returns false when the entry has neither entrance nor
        /// exit.
        /// </summary>
        public bool BetweenNoEquals(DatesCompareModel destination)
        {
            DateTime start;
            DateTime end;

            if (Entrance is null && Exit is null) return false;

            //Obsługa dwóch zapisów z typem pracy w ramach jednego dnia kalendarzowego
            start = Entrance ?? Exit.Value.AddDays(-1);
            end = Exit ?? start.AddDays(1);

            DatesCompareModel source = new DatesCompareModel(start, end);

            // First case: either end of this entry lies between the destination's bounds, as
            // judged by the BetweenNoEquals helper.
            if (source.StartDate.BetweenNoEquals(destination.StartDate, destination.EndDate) ||
                source.EndDate.BetweenNoEquals(destination.StartDate, destination.EndDate))
            {
                return true;
            }

            // Second case covers spans that match exactly, and a destination whose start or end
            // lies inside this entry, for example a destination wholly contained in it.
            if ((source.StartDate == destination.StartDate &&
                 source.EndDate == destination.EndDate) ||
                destination.StartDate.BetweenNoEquals(source.StartDate, source.EndDate) ||
                destination.EndDate.BetweenNoEquals(source.StartDate, source.EndDate))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Lighter overlap test against nullable bounds. Unlike the other overload, it asks only
        /// whether this entry's own ends fall inside the target.
        /// </summary>
        public bool BetweenNoEquals(DateTime? startDate, DateTime? endDate)
        {
            // Missing values become DateTime.MinValue or DateTime.MaxValue, so an open side
            // stretches without limit instead of by one day.
            var source = new DatesCompareModel(Entrance ?? DateTime.MinValue, Exit ?? DateTime.MaxValue);
            var target = new DatesCompareModel(startDate ?? DateTime.MinValue, endDate ?? DateTime.MaxValue);

            return (source.StartDate.BetweenNoEquals(target.StartDate, target.EndDate) ||
                    source.EndDate.BetweenNoEquals(target.StartDate, target.EndDate));
        }

        public bool ClosedRow() => Entrance is not null && Exit is not null;

        /// <summary>
        /// Exit as a time of day measured from the entrance's day. A missing exit gives
        /// TimeSpan.MaxValue so open entries reach past any time, and a missing entrance returns
        /// the raw time of day.
        /// </summary>
        public TimeSpan GetExitTime()
        {
            if (Exit is null)
            {
                return TimeSpan.MaxValue;
            }

            TimeSpan exit = Exit.Value.TimeOfDay;
            if (Entrance is null)
            {
                return exit;
            }

            TimeSpan entrance = Entrance.Value.TimeOfDay;

            // An exit at or before the entrance time is taken as the next day. Entrance 22:00 and
            // exit 06:00 give 30:00, and equal times give 24 hours later.
            if (exit <= entrance)
            {
                exit = exit.Add(TimeSpan.FromDays(1));
            }

            return exit;
        }

        /// <summary>
        /// A missing entrance gives TimeSpan.MinValue, the mirror of the open-exit case in
        /// GetExitTime.
        /// </summary>
        public TimeSpan GetEntranceTime()
        {
            if (Entrance is null)
            {
                return TimeSpan.MinValue;
            }

            return Entrance.Value.TimeOfDay;
        }

        /// <summary>
        /// Open rows count as zero. Closed rows give the full date-time difference, so multi-day
        /// entries keep their whole length.
        /// </summary>
        public TimeSpan GetTime()
        {
            if (!ClosedRow())
            {
                return TimeSpan.Zero;
            }

            return Exit!.Value - Entrance!.Value;
        }

        /// <summary>
        /// The out value is always set, even when false is returned; true means a strictly positive
        /// duration.
        /// </summary>
        public bool TryGetTime(out TimeSpan time)
        {
            time = GetTime();

            return time > TimeSpan.Zero;
        }

        /// <summary>
        /// Label of id, day and short times, for example "(12) 2024-01-05 08:00 - 16:00"; a missing
        /// time is rendered by ToShortTime.
        /// </summary>
        public string GetEventDescription()
        {
            return $"({Id}) {Date:yyyy-MM-dd} {Entrance.ToShortTime()} - {Exit.ToShortTime()}";
        }

        public Interval<DateTime> GetInterval()
        {
            // Open entries yield the default interval instead of a partial one.
            return Entrance is null || Exit is null ? default : new Interval<DateTime>(Entrance.Value, Exit.Value);
        }

        public UserTimeEventOrigin TimeEventOrigin => UserTimeEventOrigin.WorkTime;

        public override string ToString()
        {
            return ToString(Entrance, Exit);
        }

        /// <summary>
        /// Accepts entrance and exit as parameters, so callers can render other times, such as
        /// originals, with this entry's type and break flag.
        /// </summary>
        public string ToString(DateTime? entrance, DateTime? exit)
        {
            bool isAllDay = entrance == null || exit == null;
            string time = string.Empty;
            // The Polish note is added only when ExitDuringBreak is set.
            string exitDuringBreak = ExitDuringBreak ? "poza zakładem pracy" : "";

            // The duration in parentheses is shown only when both times exist. Otherwise the text
            // falls back to "―" for each missing time.
            if (!isAllDay)
            {
                DateTime start = entrance!.Value;
                var differenceTime = exit!.Value - start;

                time = ("(" + differenceTime.ToShortTime() + ")");
            }
            return
                $"{entrance.ToShortTime() ?? "―"} • {exit.ToShortTime() ?? "―"} {time} {WorkTime.GetTypeName(TimeType)} {exitDuringBreak}";
        }

        /// <summary>
        /// Polish label for the entry type; WorkTime and WorkInOffice share one label. The other names
        /// of the types (Default, BusinessExit, Presence, ...) take the label WorkTime.GetTypeName gives.
        /// </summary>
        public string TimeTypeTranslate()
        {
            // The same label is returned for WorkTime and WorkInOffice.
            switch (TimeType)
            {
                case WorkTimeType.WorkTime:
                    return "Praca";
                case WorkTimeType.BreakHour:
                    return "Przerwa";
                case WorkTimeType.ServiceTime:
                    return "Wyjście służbowe";
                case WorkTimeType.PrivateExit:
                    return "Wyjście prywatne";
                case WorkTimeType.SpecialLeave:
                    return "Wyjście specjalne";
                case WorkTimeType.Delegation:
                    return "Delegacja";
                case WorkTimeType.WorkInOffice:
                    return "Praca";
                case WorkTimeType.RemoteWork:
                    return "Praca zdalna";
                case WorkTimeType.WorkExcused:
                    return "Obecność";
                case WorkTimeType.RemoteWorkOccasional:
                    return "Praca zdalna okazjonalna";
                case WorkTimeType.RemoteWorkExcused:
                    return "Obecność (praca zdalna)";
                case WorkTimeType.RemoteWorkOccasionalExcused:
                    return "Obecność (praca zdalna okazjonalna)";
                case WorkTimeType.HybridWorkExcused:
                    return "Obecność (hybrydowa)";
                case WorkTimeType.WorkPerNormExcused:
                    return "Obecność (wg normy dnia)";
                case WorkTimeType.RemoteWorkPerNormExcused:
                    return "Obecność praca zdalna (wg normy)";
                case WorkTimeType.RemoteWorkOccasionalPerNormExcused:
                    return "Obecność praca zdalna okazjonalna (wg normy)";
                default:
                    // Any other type falls back to the shared domain label, as used by ToString.
                    return Domain.WorkTime.GetTypeName(TimeType);
            }
        }

        
    }
}
