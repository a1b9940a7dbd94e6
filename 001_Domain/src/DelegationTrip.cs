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
    public string? TypeOfTransport { get; set; }
    public int? DictionaryDelegationTransportTypeId { get; set; }

    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }
    public TimeSpan TimeStart { get; set; }
    public TimeSpan TimeEnd { get; set; }
    public DateTime? AbroadDateStart { get; set; }
    public DateTime? AbroadDateEnd { get; set; }
    public TimeSpan? AbroadTimeStart { get; set; }
    public TimeSpan? AbroadTimeEnd { get; set; }

    public int BreakfastCount { get; set; }
    public int DinnerCount { get; set; }
    public int SupperCount { get; set; }

    public int KmCarBigger { get; set; }
    public int KmCarSmaller { get; set; }
    public int KmMotorcycle { get; set; }
    public int KmMoped { get; set; }

    public decimal TicketPrice { get; set; }
    public bool TicketPriceCardPay { get; set; }
    public decimal TicketPriceCardPayValue { get; set; }

    public int AccommodationDays { get; set; }
    public decimal AccommodationExpenses { get; set; }
    public bool AccommodationExpensesCardPay { get; set; }
    public decimal AccommodationExpensesCardPayValue { get; set; }
    public decimal AccommodationExpensesAbroad { get; set; }
    public bool AbroadAccommodationExpensesCardPay { get; set; }
    public decimal AbroadAccommodationExpensesCardPayValue { get; set; }

    public int LocalTransportLumpSumDays { get; set; }
    public decimal LocalTransportExpenses { get; set; }
    public bool LocalTransportExpensesCardPay { get; set; }
    public decimal LocalTransportExpensesCardPayValue { get; set; }
    public bool AbroadLocalTransportExpensesCardPay { get; set; }
    public decimal AbroadLocalTransportExpensesCardPayValue { get; set; }

    public decimal AdvancePayment { get; set; }

    public Guid CompanyId { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.Now;
    public DateTime? ModifiedAt { get; set; }
    public DateTime? ApprovedAt { get; set; }
    public string? ApprovedByUserId { get; set; }
    public DateTime? DeletedAt { get; set; }

    public int DelegationId { get; set; }
    public Delegation Delegation { get; set; }

    public ICollection<DelegationTripOther> Others { get; set; } = new List<DelegationTripOther>();
    public ICollection<DelegationAttachment> Attachments { get; set; } = new List<DelegationAttachment>();
    public ICollection<CommutingExpense> CommutingExpenses { get; set; } = new List<CommutingExpense>();
    public ICollection<DelegationTripWorkTime> WorkTimes { get; set; } = new List<DelegationTripWorkTime>();
}
