/*
 * Links one position of a periodic pattern to a PatternDay by matching DayPatternId against the
 * day's ErpId. Depending on the overload and on whether the day's Id is positive, it records the
 * day's Id in PatternDayId, keeps the PatternDay object in PatternDayReference, or does both.
 */
using Domain;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Models;

public class DayPatternOrder
{
    public int DayPatternId { get; set; }
    public int Position { get; set; }
    public int? PatternDayId { get; set; }

    private PatternDay _patternDayReference;
    public PatternDay PatternDayReference => _patternDayReference;

    /// <summary>
    /// Uses the first day whose ErpId equals DayPatternId. A positive Id is copied to PatternDayId;
    /// otherwise only the object is kept. If there is no match, nothing changes.
    /// </summary>
    public void SetPatternDayId(List<PatternDay> patternDays)
    {
        PatternDay patternDay = patternDays.FirstOrDefault(c => c.ErpId == DayPatternId);

        if (patternDay is null)
        {
            return;
        }

        if (patternDay.Id > 0)
        {
            PatternDayId = patternDay.Id;
        }
        else
        {
            _patternDayReference = patternDay;
        }
    }

    /// <summary>
    /// Unlike the list overload, this one always keeps the matched object, and it also sets
    /// PatternDayId when the Id is positive.
    /// </summary>
    public void SetPatternDayId(IReadOnlyDictionary<int, PatternDay> dayByErpId)
    {
        if (!dayByErpId.TryGetValue(DayPatternId, out PatternDay patternDay))
        {
            return;
        }

        _patternDayReference = patternDay;
        if (patternDay.Id > 0)
        {
            PatternDayId = patternDay.Id;
        }
    }
}
