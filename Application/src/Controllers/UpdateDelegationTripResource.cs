/*
 * Holds the data for updating one delegation trip: domestic and abroad legs with their dates,
 * times, meal counts, mileage, lump-sum days and expenses, plus card-payment flags, other items,
 * work times and attachments. It carries no logic, and a freshly constructed instance starts with
 * every collection empty rather than null.
 */
using Domain.Common;
using Domain.Delegations;

namespace Application.Controllers;

public class UpdateDelegationTripResource
{
    public int Id { get; set; }

    public int HospitalStay { get; set; }
    /// <summary>
    /// Amounts are kept as strings, and each abroad amount has a companion SelectedCurrency string;
    /// the domestic LocalTransportExpenses and AccommodationExpenses have no currency field of
    /// their own.
    /// </summary>
    public string LocalTransportExpensesAbroad { get; set; }
    public string LocalTransportExpensesAbroadSelectedCurrency { get; set; }
    public int LocalTransportLumpSumDaysAbroad { get; set; }
    public int AccommodationDaysAbroad { get; set; }
    public string AccommodationExpensesAbroad { get; set; }
    public string AccommodationExpensesAbroadSelectedCurrency { get; set; }
    public bool ToPlaceOfResidence { get; set; }
    public bool Transit { get; set; }

    public string DelegationSettlementDate { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Each CardPay flag is followed by a string value field, and the two together describe one
    /// expense category, domestic or abroad.
    /// </summary>
    public bool TicketPriceCardPay { get; set; }
    public string TicketPriceCardPayValue { get; set; }

    public bool LocalTransportExpensesCardPay { get; set; }
    public string LocalTransportExpensesCardPayValue { get; set; }

    public bool AbroadLocalTransportExpensesCardPay { get; set; }
    public string AbroadLocalTransportExpensesCardPayValue { get; set; }

    public bool AccommodationExpensesCardPay { get; set; }
    public string AccommodationExpensesCardPayValue { get; set; }

    public bool AbroadAccommodationExpensesCardPay { get; set; }
    public string AbroadAccommodationExpensesCardPayValue { get; set; }

    /// <summary>
    /// The abroad dates are nullable while the domestic StartDate and EndDate are not, so the
    /// abroad range can be left unset.
    /// </summary>
    public UnixTimestamp? AbroadStartDate { get; set; }
    public UnixTimestamp? AbroadEndDate { get; set; }
    public string AbroadTimeStart { get; set; }
    public string AbroadTimeEnd { get; set; }
    public int? CountryId { get; set; }
    public int? ProjectDictionaryValueId { get; set; }
    public DelegationTripAbroadTravelTimeMode AbroadTravelTimeMode { get; set; }
    public bool ReturnInNightHours { get; set; }

    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public string TimeStart { get; set; }
    public string TimeEnd { get; set; }

    /// <summary>
    /// Meal counts are ushort, so they cannot be negative and are capped at 65535.
    /// </summary>
    public ushort BreakfastCount { get; set; }
    public ushort DinnerCount { get; set; }
    public ushort SupperCount { get; set; }
    public ushort AbroadBreakfastCount { get; set; }
    public ushort AbroadDinnerCount { get; set; }
    public ushort AbroadSupperCount { get; set; }

    public ICollection<Domain.CommutingExpense> CommutingExpenses { get; set; } = new List<Domain.CommutingExpense>();

    public string TicketPrice { get; set; }
    /// <summary>
    /// Kilometre counts per vehicle type and the domestic day counts are ushort too, limited to 0
    /// through 65535.
    /// </summary>
    public ushort KmCarSmaller { get; set; }
    public ushort KmCarBigger { get; set; }
    public ushort KmMotorcycle { get; set; }
    public ushort KmMoped { get; set; }
    public ushort LocalTransportLumpSumDays { get; set; }
    public string LocalTransportExpenses { get; set; }
    public ushort AccommodationDays { get; set; }
    public string AccommodationExpenses { get; set; }

    public ICollection<UpdateDelegationOtherResource> Others { get; set; }
    public ICollection<Application.Controllers.Resources.DelegationWorkTimeResource> WorkTimes { get; set; }
    /// <summary>
    /// The two attachment lists use different resource types, so an entry cannot be moved from one
    /// to the other without converting it.
    /// </summary>
    public IList<Application.Controllers.Resources.DelegationAttachmentCreateResource> CreatedAttachments { get; set; }
    public IList<Application.Controllers.Resources.DelegationAttachmentResource> Attachments { get; set; }

    /// <summary>
    /// Starting every list empty lets code enumerate Others, WorkTimes and both attachment lists
    /// without a null check, unless something later sets them to null.
    /// </summary>
    public UpdateDelegationTripResource()
    {
        Others = new List<UpdateDelegationOtherResource>();
        WorkTimes = new List<Application.Controllers.Resources.DelegationWorkTimeResource>();
        CreatedAttachments = new List<Application.Controllers.Resources.DelegationAttachmentCreateResource>();
        Attachments = new List<Application.Controllers.Resources.DelegationAttachmentResource>();
    }
}
