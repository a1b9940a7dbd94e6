/*
 * Cached snapshot of a delegation: currency and exchange-rate settings, acceptance assignee, note,
 * numbering parts, status, dates, bank account, cost and rate amounts, the linked user application
 * and its owner, plus nested trips and acceptance history entries. The settings and amount fields
 * mirror those in DelegationOptions, and each trip is a DelegationTripCache.
 */
using System.Collections.Generic;
using Application.Core.Repositories.Calendar;
using Application.Controllers.Resources;
using Domain;
using Domain.Common;
using Domain.Enums;
using System;

namespace Application.Core.Repositories.Delegation;

public class DelegationCacheModel
{
	public int Id { get; set; }

	public DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; set; }

	public CurrencyMode DelegationDietCurrencySource { get; set; }

	public CurrencyMode OtherCostCurrencySource { get; set; }

	public bool HideAccounting { get; set; }

	public string AcceptancePersonId { get; set; }

	public int? AcceptanceRoleId { get; set; }

	public string Note { get; set; }

	public string NoteUserId { get; set; }

	/// <summary>
	/// Nullable and typed UnixTimestamp, unlike the DateTime fields below, so a delegation without
	/// a note can carry no note date.
	/// </summary>
	public UnixTimestamp? NoteCreatedDate { get; set; }

	public System.Guid CompanyId { get; set; }

	/// <summary>
	/// Year, number and month are kept as separate integers next to DelegationFormatNumber rather
	/// than as one formatted string.
	/// </summary>
	public int DelegationYear { get; set; }

	public int DelegationNumber { get; set; }

	public int DelegationMonth { get; set; }

	public DelegationFormatNumber DelegationFormatNumber { get; set; }

	public DelegationStatus Status { get; set; }

	public DateTime CreatedDate { get; set; }

	public DateTime StartDate { get; set; }

	public DateTime EndDate { get; set; }

	public string BankAccount { get; set; }

	public decimal TotalCost { get; set; }

	public decimal DietAmount { get; set; }

	public decimal KmCarSmallerAmount { get; set; }

	public decimal KmCarBiggerAmount { get; set; }

	public decimal KmMotorcycleAmount { get; set; }

	public decimal KmMopedAmount { get; set; }

	public int UserApplicationId { get; set; }

	public string UserApplicationName { get; set; }

	public string UserApplicationOwner { get; set; }

	public string UserApplicationOwnerId { get; set; }

	public List<DelegationTripCache> Trips { get; set; }

	public List<AcceptanceHistoryCacheModel> AcceptanceHistory { get; set; }

	/// <summary>
	/// Both lists start empty so trips and history entries can be appended right after
	/// construction.
	/// </summary>
	public DelegationCacheModel()
	{
		AcceptanceHistory = new List<AcceptanceHistoryCacheModel>();
		Trips = new List<DelegationTripCache>();
	}
}
