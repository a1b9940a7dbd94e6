/*
 * Synchronizes a delegation trip's work time entries with the submitted resources and reports
 * which linked work times were dropped.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.Delegations;
using Domain.Helpers;

namespace Application.DomainExtensions;

public static class DelegationTripExtensions
{
    /// <summary>
    /// Entries whose Id is absent from the resources are removed, and their WorkTimeId, when set,
    /// is returned to the caller. Resources with a positive Id update the matching entry; the rest
    /// are added as new. First throws when a positive Id has no entry on the trip.
    /// </summary>
    public static List<int> UpdateWorkTimes(this DelegationTrip trip, IEnumerable<DelegationWorkTimeResource> resources)
    {
        List<int> removedWorkTimeIds = new();
        // ToList snapshots the entries so that removing from WorkTimes inside ForEach does not
        // disturb the enumeration.
        trip.WorkTimes.Where(c => resources.All(d => d.Id != c.Id)).ToList().ForEach(w =>
        {
            if (w.WorkTimeId.HasValue)
            {
                removedWorkTimeIds.Add(w.WorkTimeId.Value);
            }    
            trip.WorkTimes.Remove(w);
        });

        foreach (var resource in resources)
        {
            var entrance = resource.StartTime.ToTimeSpan();
            var exit = resource.EndTime.ToTimeSpan();
            var startDate = resource.StartDate.ToDateTime();
            // An exit at or before the entrance moves the end date to the next day. For example,
            // 22:00 to 06:00 gets an end date one day after the start date, and equal times span a
            // full day.
            var endDate = entrance >= exit ? startDate.Date.AddDays(1) : startDate;
            if (resource.Id > 0)
            {
                var workTime = trip.WorkTimes.First(w => w.Id == resource.Id);
                workTime.StartDate = startDate;
                workTime.EndDate = endDate;
                workTime.Entrance = entrance;
                workTime.Exit = exit;
                workTime.Description = resource.Description;
            }
            else
            {
                trip.WorkTimes.Add(new DelegationTripWorkTime
                {
                    StartDate = startDate,
                    EndDate = endDate,
                    Entrance = entrance,
                    Exit = exit,
                    Description = resource.Description
                });
            }
        }

        return removedWorkTimeIds;
    }
}
