using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Enums;

namespace Application.Controllers.Resources;

/// <summary>
/// Generates recurring dates. Call SetPeriodStart first, optionally SkipDates, then enumerate
/// GetPeriodicalDates.
/// </summary>
public sealed class PeriodApplicationModel
{
    private DateOnly _periodStart;
    private DateOnly _absolutePeriodEnd;
    
    /// <summary>
    /// Frequency of the job
    /// </summary>
    public int Frequency { get; init; }

    /// <summary>
    /// Frequency type of the job
    /// </summary>
    public FreqType FrequencyType { get; init; }

    /// <summary>
    /// Month frequency type of the job
    /// </summary>
    public FreqMonthType FrequencyMonthType { get; init; }

    /// <summary>
    /// End type of the job
    /// </summary>
    public PeriodEndType PeriodEndType { get; init; }

    /// <summary>
    /// Only in case of PeriodEndType.EndDate
    /// </summary>
    public DateOnly EndOnValue { get; init; }

    /// <summary>
    /// Only in case of PeriodEndType.ByOccurrences
    /// </summary>
    public int EndAfterOccurrence { get; init; }
    
    /// <summary>
    /// Separated method to set start of the period and prevent to infinite loop and memory leak
    /// </summary>
    public PeriodApplicationModel SetPeriodStart(DateTime startDate, DateTime? absoluteEnd = null)
    {
        // The time of day is dropped and only the calendar date counts.
        _periodStart = DateOnly.FromDateTime(startDate);
        // Without an explicit end, generation stops five years after the start, whatever
        // PeriodEndType says.
        _absolutePeriodEnd = absoluteEnd.HasValue 
            ? DateOnly.FromDateTime(absoluteEnd.Value) 
            : _periodStart.AddYears(5);
        
        // Weekly with no days chosen repeats on the start's weekday. GetNextWeekDate needs at
        // least one day, or its search never ends.
        if (FrequencyType == FreqType.Week && DaysOfWeek.Count == 0)
        {
            DaysOfWeek.Add(_periodStart.DayOfWeek);
        }
        
        return this;
    }

    /// <summary>
    /// Separated method to set start of the period and prevent to infinite loop and memory leak
    /// </summary>
    public PeriodApplicationModel SetPeriodStart(DateOnly startDate, DateOnly? absoluteEnd = null)
    {
        _periodStart = startDate;
        _absolutePeriodEnd = absoluteEnd ?? _periodStart.AddYears(5);
        
        if (FrequencyType == FreqType.Week && DaysOfWeek.Count == 0)
        {
            DaysOfWeek.Add(_periodStart.DayOfWeek);
        }
        
        return this;
    }
    
    /// <summary>
    /// Set skip dates for extrernal use
    /// </summary>
    public PeriodApplicationModel SkipDates(IEnumerable<DateTime> dates)
    {
        // Replaces any earlier skip set rather than adding to it. Duplicate dates collapse.
        _skipDates = dates.Select(DateOnly.FromDateTime).ToHashSet();
        return this;
    }
    
    /// <summary>
    /// Set skip dates for extrernal use
    /// </summary>
    public PeriodApplicationModel SkipDates(IEnumerable<DateOnly> dates)
    {
        _skipDates = dates.ToHashSet();
        return this;
    }
    
    /// <summary>
    /// For internal use only - generates dates based on the periodicity settings
    /// </summary>
    public IEnumerable<DateOnly> GetPeriodicalDates()
    {
        // This is an iterator, so these checks run on the first enumeration, not when the method
        // is called.
        if (_periodStart == default)
        {
            throw new InvalidOperationException("Period start must be set before generating periodical dates.");
        }

        if (PeriodEndType == PeriodEndType.AfterOccurrences && EndAfterOccurrence <= 0)
        {
            throw new InvalidOperationException("Number of occurrences must be greater then 0 before generating periodical dates.");
        }

        if (PeriodEndType == PeriodEndType.Date && EndOnValue < _periodStart)
        {
            throw new InvalidOperationException("Period start must be greater or equal then end date before generating periodical dates.");
        }
        
        var currentDate = _periodStart;
        var occurrenceCount = 0;
        // EndOnValue is inclusive. The five-year or explicit cap still applies when EndOnValue
        // lies further out.
        var hasEndDate = PeriodEndType == PeriodEndType.Date && EndOnValue != default;
        var hasOccurrenceLimit = PeriodEndType == PeriodEndType.AfterOccurrences && EndAfterOccurrence > 0;
        
        // making sure that we don't have an infinite loop
        while (currentDate <= _absolutePeriodEnd)
        {
            // Break if current date exceeds end date
            if (hasEndDate && currentDate > EndOnValue)
            {
                yield break;
            }
            
            // Break if we've reached the occurrence limit
            if (hasOccurrenceLimit && occurrenceCount >= EndAfterOccurrence)
            {
                yield break;
            }
            
            // Skipped dates do not count toward EndAfterOccurrence, because only returned dates
            // are counted.
            if (IsDateMatchingPattern(currentDate) && !_skipDates.Contains(currentDate))
            {
                yield return currentDate;
                occurrenceCount++;
            }

            // Frequency must be at least 1. A smaller value never moves the date forward.
            currentDate = GetNextDate(currentDate);
        }
    }

    private bool IsDateMatchingPattern(DateOnly date)
    {
        return FrequencyType switch
        {
            FreqType.Day => true,
            FreqType.Week => DaysOfWeek.Contains(date.DayOfWeek),
            FreqType.Month when FrequencyMonthType == FreqMonthType.DayOfMonth => date.Day == _periodStart.Day,
            FreqType.Month when FrequencyMonthType == FreqMonthType.DayOfWeek => 
                date.DayOfWeek == _periodStart.DayOfWeek && GetWeekOfMonth(date) == GetWeekOfMonth(_periodStart),
            FreqType.Year => date.Month == _periodStart.Month && date.Day == _periodStart.Day,
            _ => false
        };
    }

    private DateOnly GetNextDate(DateOnly date)
    {
        return FrequencyType switch
        {
            FreqType.Day => date.AddDays(Frequency),
            FreqType.Week => GetNextWeekDate(date),
            FreqType.Month => date.AddMonths(Frequency),
            FreqType.Year => date.AddYears(Frequency),
            _ => date
        };
    }

    /// <summary>
    /// Steps to the next listed weekday, then adds Frequency - 1 weeks. With only Monday and
    /// Frequency 2, each Monday is followed by the one two weeks later.
    /// </summary>
    private DateOnly GetNextWeekDate(DateOnly date)
    {
        // First, move to the next day that matches our DaysOfWeek pattern
        var nextDay = date.AddDays(1);
        while (!DaysOfWeek.Contains(nextDay.DayOfWeek))
        {
            nextDay = nextDay.AddDays(1);
        }

        // Then, if we need to skip weeks, add those weeks
        var additionalWeeks = (Frequency - 1) * 7;
        return nextDay.AddDays(additionalWeeks);
    }

    /// <summary>
    /// Counts whole weeks from the 1st: days 1–7 give 1, day 15 gives 3 and days 29–31 give 5.
    /// </summary>
    private static int GetWeekOfMonth(DateOnly date)
    {
        return ((date.Day - 1) / 7) + 1;
    }
    
    /// <summary>
    /// Specific day of week on which the period starts 
    /// </summary>
    public HashSet<DayOfWeek> DaysOfWeek { get; init; } = new();
    
    /// <summary>
    /// List of dates that shouldn't be included in the period
    /// </summary>
    private HashSet<DateOnly> _skipDates = new ();
}
