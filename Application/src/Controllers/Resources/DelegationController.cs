/*
 * Request models for a business-trip (delegation) form: each trip carries amounts, dates, meal
 * counts and card-payment flags, plus nested lists of other costs, work-time entries and
 * attachments. The collections start empty so callers can add to them without null checks.
 * DelegationWorkTimeResource turns its date and two time strings into a DateTime interval, and
 * moves the end to the next day when the end time does not come after the start time.
 */
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Delegations;
using Domain.Enums;
using Domain.Helpers;
using System;
using System.Collections.Generic;

namespace Application.Controllers.Resources;

/// <summary>
/// One trip within a delegation; each card-pay flag has its own CardPayValue field.
/// </summary>
public class DelegationTripResource
{
    public int Id { get; set; }
    public int HospitalStay { get; set; }
    public decimal LocalTransportExpensesAbroad { get; set; }
    public string LocalTransportExpensesAbroadSelectedCurrency { get; set; }
    public int LocalTransportLumpSumDaysAbroad { get; set; }
    public int AccommodationDaysAbroad { get; set; }
    public decimal AccommodationExpensesAbroad { get; set; }
    public string AccommodationExpensesAbroadSelectedCurrency { get; set; }
    public bool Transit { get; set; }
    public ushort AbroadBreakfastCount { get; set; }
    public ushort AbroadDinnerCount { get; set; }
    public ushort AbroadSupperCount { get; set; }
    public string Name { get; set; }
    public bool TicketPriceCardPay { get; set; }
    public decimal TicketPriceCardPayValue { get; set; }
    public bool LocalTransportExpensesCardPay { get; set; }
    public decimal LocalTransportExpensesCardPayValue { get; set; }
    public bool AbroadLocalTransportExpensesCardPay { get; set; }
    public decimal AbroadLocalTransportExpensesCardPayValue { get; set; }
    public bool AccommodationExpensesCardPay { get; set; }
    public decimal AccommodationExpensesCardPayValue { get; set; }
    public bool AbroadAccommodationExpensesCardPay { get; set; }
    public decimal AbroadAccommodationExpensesCardPayValue { get; set; }
    public UnixTimestamp? AbroadStartDate { get; set; }
    public UnixTimestamp? AbroadEndDate { get; set; }
    public string AbroadTimeStart { get; set; }
    public string AbroadTimeEnd { get; set; }
    public int? CountryId { get; set; }
    /// <summary>
    /// Created in its initializer, while the other four lists are created in the constructor, so
    /// all five begin empty rather than null.
    /// </summary>
    public ICollection<CommutingExpense> CommutingExpenses { get; set; } = new List<CommutingExpense>();
    public int? ProjectDictionaryValueId { get; set; }
    public DelegationTripAbroadTravelTimeMode AbroadTravelTimeMode { get; set; }
    public bool ReturnInNightHours { get; set; }
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public string TimeStart { get; set; }
    public string TimeEnd { get; set; }
    public ushort BreakfastCount { get; set; }
    public ushort DinnerCount { get; set; }
    public ushort SupperCount { get; set; }
    public decimal TicketPrice { get; set; }
    public ushort KmCarSmaller { get; set; }
    public ushort KmCarBigger { get; set; }
    public ushort KmMotorcycle { get; set; }
    public ushort KmMoped { get; set; }
    public ushort LocalTransportLumpSumDays { get; set; }
    public decimal LocalTransportExpenses { get; set; }
    public ushort AccommodationDays { get; set; }
    public decimal AccommodationExpenses { get; set; }
    public bool ToPlaceOfResidence { get; set; }
    public ICollection<DelegationOtherResource> Others { get; set; }
    public ICollection<DelegationWorkTimeResource> WorkTimes { get; set; }
    public IList<DelegationAttachmentCreateResource> CreatedAttachments { get; set; }
    public IList<DelegationAttachmentResource> Attachments { get; set; }

    /// <summary>
    /// These empty lists let a trip created in code, or bound from a body that omits these arrays,
    /// be iterated at once.
    /// </summary>
    public DelegationTripResource()
    {
        Others = new List<DelegationOtherResource>();
        WorkTimes = new List<DelegationWorkTimeResource>();
        CreatedAttachments = new List<DelegationAttachmentCreateResource>();
        Attachments = new List<DelegationAttachmentResource>();
    }
}

/// <summary>
/// Work-time entry that can report itself as an IInterval&lt;DateTime&gt; from StartDate, StartTime
/// and EndTime.
/// </summary>
public class DelegationWorkTimeResource : IInterval<DateTime>
{
    public int Id { get; set; }
    public UnixTimestamp StartDate { get; set; }
    public string? Description { get; set; }
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public int WorkTimeId { get; set; }

    /// <summary>
    /// Both ends share StartDate's calendar day unless the end time wraps past midnight; no time
    /// zone is applied.
    /// </summary>
    public Interval<DateTime> GetInterval()
    {
        var startDate = StartDate.ToDateOnly();
        var endTime = EndTime.ToTimeOnly();
        var startTime = StartTime.ToTimeOnly();

        // Times that come back null count as midnight, and an end equal to or earlier than the
        // start rolls to the next day: 22:00 to 06:00 on the 5th gives the 5th 22:00 to the 6th
        // 06:00. With both times null, the result runs from midnight to the next midnight.
        var endDate = (endTime ?? TimeOnly.MinValue) <= (startTime ?? TimeOnly.MinValue)
            ? startDate.AddDays(1)
            : startDate;

        // The start always uses startDate, and only the end can move forward a day.
        return new Interval<DateTime>(startDate.ToDateTime(startTime ?? TimeOnly.MinValue), endDate.ToDateTime(endTime ?? TimeOnly.MinValue));
    }
}

/// <summary>
/// Extra trip cost with its currency details, card-payment split and the day it applies to, kept as
/// a string.
/// </summary>
public class DelegationOtherResource
{
    public CurrencyMode CurrencyMode { get; set; }

    public string Value { get; set; }
    
    public decimal Cost { get; set; }
    
    public decimal? CurrencyMid { get; set; }
    
    public decimal CardPayValue { get; set; }
    
    public bool CardPay { get; set; }
    
    public int? CurrencyRateId { get; set; }
    
    public string Day { get; set; }

    public int? CountryId { get; set; }

    public string? CurrencyName { get; set; }
    
    public string CurrencyCode { get; set; }
}
