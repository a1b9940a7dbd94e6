/*
 * Mapperly generates, at build time, the bodies of the two ApplyUpdate overloads, which copy an
 * update resource onto an existing DelegationTrip in place. The target's identity, approval,
 * company, audit timestamp and transport-type fields are ignored, so they keep their stored
 * values. The first overload takes string-typed card-pay flags and renames the date properties.
 * The private helpers turn strings, Unix timestamps and resource collections into the entity's
 * types, and Mapperly can use them for properties whose types match their signatures.
 */
using Domain;
using Domain.Common;
using Domain.Delegations;
using Domain.Helpers;
using Riok.Mapperly.Abstractions;

namespace Application.Controllers.Resources;

[Mapper]
public static partial class DelegationCreateResourceMapper
{
    /// <summary>
    /// Dates arrive under different names (StartDate becomes DateStart), and each card-pay flag
    /// goes through FromStringToBool instead of a direct assignment.
    /// </summary>
    [MapperIgnoreTarget(nameof(DelegationTrip.Id))]
    [MapperIgnoreTarget(nameof(DelegationTrip.ApprovedByUserId))]
    [MapperIgnoreTarget(nameof(DelegationTrip.ApprovedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.CompanyId))]
    [MapperIgnoreTarget(nameof(DelegationTrip.CreatedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.ModifiedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.DeletedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.DictionaryDelegationTransportTypeId))]
    [MapProperty(nameof(UpdateDelegationTripResource.StartDate), nameof(DelegationTrip.DateStart))]
    [MapProperty(nameof(UpdateDelegationTripResource.EndDate), nameof(DelegationTrip.DateEnd))]
    [MapProperty(nameof(UpdateDelegationTripResource.AbroadStartDate), nameof(DelegationTrip.AbroadDateStart))]
    [MapProperty(nameof(UpdateDelegationTripResource.AbroadEndDate), nameof(DelegationTrip.AbroadDateEnd))]
    [MapProperty(nameof(UpdateDelegationTripResource.TicketPriceCardPayValue), nameof(DelegationTrip.TicketPriceCardPay), Use = nameof(FromStringToBool))]
    [MapProperty(nameof(UpdateDelegationTripResource.LocalTransportExpensesCardPayValue), nameof(DelegationTrip.LocalTransportExpensesCardPay), Use = nameof(FromStringToBool))]
    [MapProperty(nameof(UpdateDelegationTripResource.AbroadLocalTransportExpensesCardPayValue), nameof(DelegationTrip.AbroadLocalTransportExpensesCardPay), Use = nameof(FromStringToBool))]
    [MapProperty(nameof(UpdateDelegationTripResource.AccommodationExpensesCardPayValue), nameof(DelegationTrip.AccommodationExpensesCardPay), Use = nameof(FromStringToBool))]
    [MapProperty(nameof(UpdateDelegationTripResource.AbroadAccommodationExpensesCardPayValue), nameof(DelegationTrip.AbroadAccommodationExpensesCardPay), Use = nameof(FromStringToBool))]
    public static partial void ApplyUpdate([MappingTarget] this DelegationTrip target, UpdateDelegationTripResource source);

    /// <summary>
    /// All four date targets are ignored here, so this overload never changes the trip's dates;
    /// they keep whatever the target already held.
    /// </summary>
    [MapperIgnoreTarget(nameof(DelegationTrip.Id))]
    [MapperIgnoreTarget(nameof(DelegationTrip.ApprovedByUserId))]
    [MapperIgnoreTarget(nameof(DelegationTrip.ApprovedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.CompanyId))]
    [MapperIgnoreTarget(nameof(DelegationTrip.CreatedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.ModifiedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.DeletedAt))]
    [MapperIgnoreTarget(nameof(DelegationTrip.DictionaryDelegationTransportTypeId))]
    [MapperIgnoreTarget(nameof(DelegationTrip.DateStart))]
    [MapperIgnoreTarget(nameof(DelegationTrip.DateEnd))]
    [MapperIgnoreTarget(nameof(DelegationTrip.AbroadDateStart))]
    [MapperIgnoreTarget(nameof(DelegationTrip.AbroadDateEnd))]
    public static partial void ApplyUpdate([MappingTarget] this DelegationTrip target, DelegationTripResource source);

    private static decimal FromStringToDecimal(string value) => value.ToDecimal();
    /// <summary>
    /// Any value that parses above zero counts as true, so "1" and "0.5" give true, while "0" or a
    /// negative value gives false.
    /// </summary>
    private static bool FromStringToBool(string value) => value.ToDecimal() > 0;

    private static DateTime? ToNullableDateTimeFromMillis(UnixTimestamp? millis) => millis.ToDateTime();
    private static DateTime ToDateTimeFromMillis(UnixTimestamp millis) => millis.ToDateTime();

    private static TimeSpan ToTimeSpanFromString(string value) => value.ToTimeSpan();
    /// <summary>
    /// Blank or whitespace-only text gives null rather than being parsed.
    /// </summary>
    private static TimeSpan? ToNullableTimeSpanFromString(string value)
        => string.IsNullOrWhiteSpace(value) ? null : value.ToTimeSpan();

    /// <summary>
    /// New items are built, so the result shares no instances with the source; only City and
    /// CommutingType are copied, and every other property of a new item keeps its default.
    /// </summary>
    private static ICollection<CommutingExpense> MapCommutingExpenses(ICollection<CommutingExpense> source)
        => source
            .Select(x => new CommutingExpense
            {
                City = x.City,
                CommutingType = x.CommutingType,
            })
            .ToList();

    /// <summary>
    /// Amounts arrive as strings and are parsed here. CurrencyMid is kept only when no
    /// CurrencyRateId is given. When CardPay is set, a CardPayValue above zero is used; otherwise
    /// the full Cost is. For example, Cost "120" with CardPayValue "0" gives 120. When CardPay is
    /// off, CardPayValue is 0. Day is parsed with the pattern yyyy-MM-dd.
    /// </summary>
    private static ICollection<DelegationTripOther> MapOthers(
        ICollection<UpdateDelegationOtherResource> source)
        => source.Select(s => new DelegationTripOther
        {
            Cost = s.Cost.ToDecimal(),
            CurrencyMid = s.CurrencyRateId is null ? s.CurrencyMid.ToDecimal() : null,
            Name = s.Value,
            CurrencyMode = s.CurrencyMode,
            CardPay = s.CardPay,
            CardPayValue = s.CardPay
                ? (s.CardPayValue.ToDecimal() > 0 ? s.CardPayValue.ToDecimal() : s.Cost.ToDecimal())
                : 0,
            CurrencyRateId = s.CurrencyRateId,
            Day = s.Day.ToDateTime("yyyy-MM-dd"),
            CountryId = s.CountryId
        }).ToList();

    /// <summary>
    /// Cost and CardPayValue are already decimals and are copied as they are, with no fallback to
    /// Cost. CurrencyMid is still dropped whenever a CurrencyRateId is present.
    /// </summary>
    private static ICollection<DelegationTripOther> MapOthers(
        ICollection<DelegationOtherResource> source)
        => source.Select(s => new DelegationTripOther
        {
            Cost = s.Cost,
            CurrencyMid = s.CurrencyRateId is null ? s.CurrencyMid : null,
            Name = s.Value,
            CurrencyMode = s.CurrencyMode,
            CardPay = s.CardPay,
            CardPayValue = s.CardPayValue,
            CurrencyRateId = s.CurrencyRateId,
            Day = s.Day.ToDateTime("yyyy-MM-dd"),
            CountryId = s.CountryId
        }).ToList();
}
