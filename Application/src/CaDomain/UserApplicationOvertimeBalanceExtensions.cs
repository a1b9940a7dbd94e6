/*
 * Builds overtime period reports for a worker by summing overtime balance records and their
 * collect entries into a brief object. Three public builders prepare a plain, extended or
 * stats-carrying brief with the period bounds, and each hands it to one private calculator. The
 * calculator adds up earned, collected and paid times and derives what a manager still has to
 * settle. Collects nested under a balance are counted once, and collects passed separately are
 * added only when their key was not already seen.
 */
using Application.Core.Models;
using Domain;
using Domain.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.CaDomain
{
    public static class UserApplicationOvertimeBalanceExtensions
    {
        /// <summary>
        /// Tworzy rozszerzony raport salda nadgodzin pracownika z rozliczonymi dniami i godzinami z wnioskami o nadgodziny
        /// </summary>
        /// <param name="balances">Lista sald nadgodzin do przetworzenia</param>
        /// <param name="startDate">Data początkowa miesiąca rozliczeniowego</param>
        /// <param name="endDate">Data końcowa miesiąca rozliczeniowego</param>
        /// <param name="collects">Lista rozliczeń wniosków o nadgodziny</param>
        /// <param name="alwaysAsOwner">Czy zwracać wartości z perspektywy właściciela wniosku o nadgodziny</param>
        /// <returns>Raport<see cref="UserApplicationOvertimePeriodBriefExtended"/></returns>
        public static UserApplicationOvertimePeriodBriefExtended CreateExtendedBrief(this IEnumerable<UserApplicationOvertimeBalance> balances, DateOnly startDate, DateOnly endDate, IEnumerable<Domain.Overtimes.UserApplicationOvertimeCollect> collects, bool alwaysAsOwner = false)
        {
            // Only this builder filters by period: balances and collects whose application start
            // date lies between startDate and endDate inclusive are stored on the brief, and those
            // filtered lists feed the calculation. The nested collects of a kept balance are still
            // summed whatever their dates.
            var balancesTemp = new UserApplicationOvertimePeriodBriefExtended
            {
                Start = startDate,
                End = endDate,
                Balances = balances.Where(x => x.UserApplication.StartDate.ToDateOnly() >= startDate && x.UserApplication.StartDate.ToDateOnly() <= endDate).ToList(),
                Collects = collects.Where(x => x.CollectingUserApplication.StartDate.ToDateOnly() >= startDate && x.CollectingUserApplication.StartDate.ToDateOnly() <= endDate).ToList(),
            };
            // CalculateBrief returns the same instance it was given, so the cast back to the
            // extended type always succeeds.
            return CalculateBrief(balancesTemp.Balances, balancesTemp.Collects, balancesTemp, alwaysAsOwner) as UserApplicationOvertimePeriodBriefExtended;
        }

        /// <summary>
        /// Tworzy raport salda nadgodzin pracownika z rozliczonymi dniami i godzinami z wnioskami o nadgodziny
        /// </summary>
        /// <param name="balances">Lista sald nadgodzin do przetworzenia</param>
        /// <param name="startDate">Data początkowa miesiąca rozliczeniowego</param>
        /// <param name="endDate">Data końcowa miesiąca rozliczeniowego</param>
        /// <param name="collects">Lista rozliczeń wniosków o nadgodziny</param>
        /// <param name="actualBillingPeriod">Znacznik bieżącego okresu rozliczeniowego przekazywany do raportu</param>
        /// <param name="alwaysAsOwner">Czy zwracać wartości z perspektywy właściciela wniosku o nadgodziny</param>
        /// <returns>Raport<see cref="UserApplicationOvertimePeriodBrief"/></returns>
        public static UserApplicationOvertimePeriodBrief CreateBrief(this IEnumerable<UserApplicationOvertimeBalance> balances, DateOnly startDate, DateOnly endDate, IEnumerable<Domain.Overtimes.UserApplicationOvertimeCollect> collects, bool? actualBillingPeriod = null, bool alwaysAsOwner = false)
        {
            var brief = new UserApplicationOvertimePeriodBrief
            {
                Start = startDate,
                End = endDate,
                ActualBillingPeriod = actualBillingPeriod
            };
            // No date filtering happens here; every balance and collect passed in is counted, and
            // startDate and endDate only label the report.
            return CalculateBrief(balances, collects, brief, alwaysAsOwner);
        }

        /// <summary>
        /// Tworzy rozszerzony raport salda nadgodzin pracownika z rozliczonymi dniami i godzinami z wnioskami o nadgodziny
        /// </summary>
        /// <param name="balances">Lista sald nadgodzin do przetworzenia</param>
        /// <param name="startDate">Data początkowa miesiąca rozliczeniowego</param>
        /// <param name="endDate">Data końcowa miesiąca rozliczeniowego</param>
        /// <param name="collects">Lista rozliczeń wniosków o nadgodziny</param>
        /// <param name="stats">Statystyki pracownika za okres</param>
        /// <param name="actualBillingPeriod">Znacznik bieżącego okresu rozliczeniowego przekazywany do raportu</param>
        /// <param name="alwaysAsOwner">Czy zwracać wartości z perspektywy właściciela wniosku o nadgodziny</param>
        /// <returns>Raport<see cref="UserApplicationOvertimePeriodBriefWithStats"/></returns>
        public static UserApplicationOvertimePeriodBriefWithStats CreateBrief(this IEnumerable<UserApplicationOvertimeBalance> balances, DateOnly startDate, DateOnly endDate, IEnumerable<Domain.Overtimes.UserApplicationOvertimeCollect> collects, Core.Models.Dto.ApplicationUserWorkTimeBetweenDatesStats stats, bool? actualBillingPeriod, bool alwaysAsOwner = false)
        {

            // Worked and scheduled totals are copied from stats before calculation, so stats is
            // dereferenced here.
            var brief = new UserApplicationOvertimePeriodBriefWithStats
            {
                Start = startDate,
                End = endDate,
                ActualBillingPeriod = actualBillingPeriod,
                TotalWorkedTime = stats.TotalWorkedTime,
                TotalScheduledTime = stats.TotalScheduledTime,
            };
            // The cast succeeds for the same reason as in the extended builder: the passed brief
            // is returned unchanged in type.
            return CalculateBrief(balances, collects, brief, alwaysAsOwner) as UserApplicationOvertimePeriodBriefWithStats;
        }

        /// <summary>
        /// Accumulates into the given brief with +=, so values already on it are added to rather
        /// than replaced.
        /// </summary>
        private static UserApplicationOvertimePeriodBrief CalculateBrief(IEnumerable<UserApplicationOvertimeBalance> balances, IEnumerable<Domain.Overtimes.UserApplicationOvertimeCollect> collects, UserApplicationOvertimePeriodBrief brief, bool alwaysAsOwner = false)
        {
            // Keys of (collecting application id, balance id) for collects nested under the
            // balances, used to skip the same collects in the separate list.
            var balanceAndCollects = new HashSet<(int collectingUserApplicationId, int userApplicationOvertimeBalanceId)>();
            foreach (var balance in balances)
            {
                brief.DaysFromUserApplication += balance.DaysFromUserApplication;
                brief.TimeFromUserApplication += balance.TimeFromUserApplication;
                brief.TimeFromHolidayUserApplication += balance.TimeFromHolidayUserApplication;
                // Holiday time locked by day collects is kept apart so it can be subtracted from
                // the manager's holiday amount below.
                brief.TimeFromHolidayUserApplicationLocked += balance.TimeFromHolidayLockedByDayCollect;

                brief.DaysCollectedFromUserApplication += balance.Collects.Sum(x => x.DaysCollectedFromUserApplication);
                // TimeSpan has no Sum overload, hence the Aggregate starting from TimeSpan.Zero.
                brief.TimeCollectedFromUserApplication += balance.Collects.Select(x => x.TimeCollectedFromUserApplication).Aggregate(TimeSpan.Zero, (acc, val) => acc + val);
                brief.TimeCollectedFromHolidayUserApplication += balance.Collects.Select(x => x.HolidayTimeCollectedFromUserApplication).Aggregate(TimeSpan.Zero, (acc, val) => acc + val);

                brief.TimePayedFromUserApplication += balance.TimePayedFromUserApplication;
                brief.TimePayedFromHolidayUserApplication += balance.TimePayedFromHolidayUserApplication;

                foreach (var collect in balance.Collects)
                {
                    balanceAndCollects.Add((collect.CollectingUserApplicationId, collect.UserApplicationOvertimeBalanceId));
                }
            }
            // ExceptBy yields collects whose key is not in the set and also drops repeated keys
            // within collects. For example, nested keys {(7,3)} with collects (7,3), (8,3), (8,3)
            // add a single (8,3).
            foreach (var collectNotInBalance in collects.ExceptBy(balanceAndCollects, x => (x.CollectingUserApplicationId, x.UserApplicationOvertimeBalanceId)))
            {
                brief.DaysCollectedFromUserApplication += collectNotInBalance.DaysCollectedFromUserApplication;
                brief.TimeCollectedFromUserApplication += collectNotInBalance.TimeCollectedFromUserApplication;
                brief.TimeCollectedFromHolidayUserApplication += collectNotInBalance.HolidayTimeCollectedFromUserApplication;
            }

            // Unless alwaysAsOwner is set, earned overtime is weighted by 1.5 for the manager, so
            // 4 h becomes 6 h; the owner's view keeps 4 h.
            brief.TimeFromUserApplicationToCollectByManager = alwaysAsOwner == false ? brief.TimeFromUserApplication * 1.5 : brief.TimeFromUserApplication;
            // Holiday time still open is earned minus locked, for example 10 h minus 2 h gives 8
            // h.
            var calculatedTime = brief.TimeFromHolidayUserApplication - brief.TimeFromHolidayUserApplicationLocked;
            // The manager's view doubles it (8 h becomes 16 h) and the owner's view keeps 8 h.
            brief.HolidayTimeFromUserApplicationToCollectByManager = alwaysAsOwner == false ? calculatedTime * 2 : calculatedTime;
            return brief;
        }
    }
}
