/*
 * Cached trip within a delegation: domestic start and end date and time, an optional abroad
 * period, meal counts for each part, kilometres per vehicle type, and ticket, local transport and
 * accommodation figures. Several expenses pair a card-pay flag with the amount paid by card. Extra
 * costs, work times and commuting expenses hang off the trip as collections.
 */
using System;
using System.Collections.Generic;
using Domain;
using Domain.Enums;
using Application.Controllers.Resources;

namespace Application.Core.Repositories.Delegation;

public class DelegationTripCache
{
	public int Id { get; set; }

	public bool Transit { get; set; }

	public bool ToPlaceOfResidence { get; set; }

	/// <summary>
	/// Meal counts, kilometres and domestic day counts are ushort, so they cannot be negative and
	/// top out at 65535.
	/// </summary>
	public ushort AbroadBreakfastCount { get; set; }

	public ushort AbroadDinnerCount { get; set; }

	public ushort AbroadSupperCount { get; set; }

	/// <summary>
	/// The abroad dates and times are nullable and may be absent, whereas the domestic DateStart,
	/// DateEnd, TimeStart and TimeEnd are non-nullable and default to DateTime.MinValue and zero.
	/// </summary>
	public DateTime? AbroadDateStart { get; set; }

	public DateTime? AbroadDateEnd { get; set; }

	public TimeSpan? AbroadTimeStart { get; set; }

	public TimeSpan? AbroadTimeEnd { get; set; }

	public int? ProjectDictionaryValueId { get; set; }

	public string Name { get; set; }

	/// <summary>
	/// Each CardPay flag pairs with a CardPayValue decimal for the same expense.
	/// </summary>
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

	public DateTime DateStart { get; set; }

	public DateTime DateEnd { get; set; }

	public TimeSpan TimeStart { get; set; }

	public TimeSpan TimeEnd { get; set; }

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

	public int HospitalStay { get; set; }

	public decimal LocalTransportExpensesAbroad { get; set; }

	/// <summary>
	/// The abroad lump-sum and accommodation day counts are int, unlike their ushort domestic
	/// counterparts.
	/// </summary>
	public int LocalTransportLumpSumDaysAbroad { get; set; }

	public int AccommodationDaysAbroad { get; set; }

	public decimal AccommodationExpensesAbroad { get; set; }

	public List<DelegationTripOtherCache> Others { get; set; }

	public List<DelegationWorkTimeResource> WorkTimes { get; set; }

	public ICollection<CommutingExpense> CommutingExpenses { get; set; }

	/// <summary>
	/// Creates Others and WorkTimes as empty lists but leaves CommutingExpenses null, so readers
	/// must check it or assign it first.
	/// </summary>
	public DelegationTripCache()
	{
		Others = new List<DelegationTripOtherCache>();
		WorkTimes = new List<DelegationWorkTimeResource>();
	}
}
