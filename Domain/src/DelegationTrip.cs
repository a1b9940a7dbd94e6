/*
 * Holds one leg of a delegation. It records the home-country dates and times, and the optional
 * abroad dates. It also holds meal counts, kilometres driven by each vehicle class, and the costs
 * of tickets, accommodation and local transport. Each cost has a flag saying it was paid by card
 * and the amount paid that way. It belongs to one Delegation and owns its other costs,
 * attachments, commuting expenses and work times.
 */
using Domain.Delegations;

namespace Domain;

/// <summary>
/// One leg of a delegation with its dates, travel, meals, accommodation and costs.
/// </summary>
public class DelegationTrip
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Goal { get; set; }
    public string? Reason { get; set; }
    /// <summary>
    /// The transport is stored both as free text and as an optional dictionary id.
    /// </summary>
    public string? TypeOfTransport { get; set; }
    public int? DictionaryDelegationTransportTypeId { get; set; }

    /// <summary>
    /// Dates and times of day are kept in separate properties; the time of departure is in
    /// TimeStart, not in DateStart.
    /// </summary>
    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }
    public TimeSpan TimeStart { get; set; }
    public TimeSpan TimeEnd { get; set; }
    /// <summary>
    /// Null when the leg has no part abroad. The abroad times below follow the same rule.
    /// </summary>
    public DateTime? AbroadDateStart { get; set; }
    public DateTime? AbroadDateEnd { get; set; }
    public TimeSpan? AbroadTimeStart { get; set; }
    public TimeSpan? AbroadTimeEnd { get; set; }

    /// <summary>
    /// Meal counts are unsigned, so they range from 0 to 65535 and cannot be negative.
    /// </summary>
    public ushort BreakfastCount { get; set; }
    public ushort DinnerCount { get; set; }
    public ushort SupperCount { get; set; }

    /// <summary>
    /// Kilometres are split by vehicle class and use the same unsigned range.
    /// </summary>
    public ushort KmCarBigger { get; set; }
    public ushort KmCarSmaller { get; set; }
    public ushort KmMotorcycle { get; set; }
    public ushort KmMoped { get; set; }

    public decimal TicketPrice { get; set; }
    /// <summary>
    /// When set, TicketPriceCardPayValue holds the part of the price that was paid by card.
    /// </summary>
    public bool TicketPriceCardPay { get; set; }
    public decimal TicketPriceCardPayValue { get; set; }

    public ushort AccommodationDays { get; set; }
    public decimal AccommodationExpenses { get; set; }
    public bool AccommodationExpensesCardPay { get; set; }
    public decimal AccommodationExpensesCardPayValue { get; set; }
    public decimal AccommodationExpensesAbroad { get; set; }
    public bool AbroadAccommodationExpensesCardPay { get; set; }
    public decimal AbroadAccommodationExpensesCardPayValue { get; set; }

    public ushort LocalTransportLumpSumDays { get; set; }
    public decimal LocalTransportExpenses { get; set; }
    public bool LocalTransportExpensesCardPay { get; set; }
    public decimal LocalTransportExpensesCardPayValue { get; set; }
    public bool AbroadLocalTransportExpensesCardPay { get; set; }
    public decimal AbroadLocalTransportExpensesCardPayValue { get; set; }

    public decimal AdvancePayment { get; set; }

    /// <summary>
    /// The part of the leg abroad.
    /// </summary>
    public int? CountryId { get; set; }
    public DelegationTripAbroadTravelTimeMode AbroadTravelTimeMode { get; set; }
    public ushort AbroadBreakfastCount { get; set; }
    public ushort AbroadDinnerCount { get; set; }
    public ushort AbroadSupperCount { get; set; }
    /// <summary>
    /// Unlike AccommodationDays, which is unsigned, this and the other abroad day counts are plain
    /// int.
    /// </summary>
    public int AccommodationDaysAbroad { get; set; }
    public string? AccommodationExpensesAbroadSelectedCurrency { get; set; }
    public decimal LocalTransportExpensesAbroad { get; set; }
    public string? LocalTransportExpensesAbroadSelectedCurrency { get; set; }
    public int LocalTransportLumpSumDaysAbroad { get; set; }
    public int HospitalStay { get; set; }
    public bool Transit { get; set; }
    public bool ToPlaceOfResidence { get; set; }
    public bool ReturnInNightHours { get; set; }
    public int? ProjectDictionaryValueId { get; set; }
    public HrComponentDictionaryValue? ProjectDictionaryValue { get; set; }

    public Guid CompanyId { get; set; }
    /// <summary>
    /// Filled with the machine's local time when the object is constructed.
    /// </summary>
    public DateTime CreatedAt { get; set; } = DateTime.Now;
    public DateTime? ModifiedAt { get; set; }
    public DateTime? ApprovedAt { get; set; }
    public string? ApprovedByUserId { get; set; }
    public DateTime? DeletedAt { get; set; }

    public int DelegationId { get; set; }
    public Delegation Delegation { get; set; }

    /// <summary>
    /// Child collections start empty, so a new leg can be filled without null checks.
    /// </summary>
    public ICollection<DelegationTripOther> Others { get; set; } = new List<DelegationTripOther>();
    public ICollection<DelegationAttachment> Attachments { get; set; } = new List<DelegationAttachment>();
    public ICollection<CommutingExpense> CommutingExpenses { get; set; } = new List<CommutingExpense>();
    public ICollection<DelegationTripWorkTime> WorkTimes { get; set; } = new List<DelegationTripWorkTime>();
}
