/*
 * Filters HR component values to those in force at a given moment. A value counts when its start
 * is missing or not later and its end is missing or not earlier, so both bounds are inclusive.
 * Results are ordered by Guid.
 */
using Domain;

namespace Application.DomainExtensions;

public static class HrComponentUserExtensions
{
    public static IEnumerable<HrComponentUserValue> GetActualValues(this IEnumerable<HrComponentUserValue> list, DateTime dateTime)
    {
        return list.Where(value =>
        {
            if (value.EndDate == null 
                && (value.StartDate == null || value.StartDate <= dateTime))
            {
                return true;
            }

            if ((value.StartDate == null || value.StartDate <= dateTime)
                && value.EndDate != null
                && value.EndDate >= dateTime)
            {
                return true;
            }
            return false;
        }).OrderBy(x => x.Guid);
    }
}
