/*
 * Registers two AutoMapper maps that turn incoming trip resources into DelegationTrip entities.
 * The update resource's amounts, dates and times pass through the ToDecimal, ToDateTime and
 * ToTimeSpan helpers, while the other resource's amounts are compared and copied as they are. In
 * both maps, each card-pay flag is derived from whether its matching card-paid amount is above
 * zero. The nested commuting and other-cost lists are rebuilt as new domain objects. The keys, the
 * parent delegation link, the attachments and the work times are ignored, so other code must set
 * those members.
 */
using Application.Mapping;
using Domain;
using Domain.Delegations;
using System.Linq;
using Domain.Helpers;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Holds only the extension method, so its maps become part of whichever MappingProfile calls
    /// it.
    /// </summary>
    public static class DelegationCreateResourceMapping
    {
        /// <summary>
        /// Both maps target DelegationTrip, so the source type passed to the mapper decides which
        /// set of rules runs.
        /// </summary>
        public static void ConfigureDelegationCreateResource(this MappingProfile profile)
        {
            // Every amount is converted explicitly here, so each one gets its value from ToDecimal
            // rather than from name matching. Each card-pay flag follows its converted card value:
            // a TicketPriceCardPayValue that converts to 15.5 gives a TicketPriceCardPay of true,
            // and one that converts to 0 gives false. When mapping onto an existing entity, the
            // ignored members keep their current values. In Others, CardPayValue falls back to
            // Cost when CardPay is set but the card value is not above zero. For example, CardPay
            // true with CardPayValue 0 and Cost 120 yields 120, and CardPay false yields 0
            // whatever the amounts are. CurrencyMid is kept only when no CurrencyRateId is given,
            // so an entry tied to a rate record carries a null mid. Day is read with a
            // year-month-day format.
            profile.CreateMap<UpdateDelegationTripResource, DelegationTrip>()
                .ForMember(c => c.Id, opt => opt.Ignore())
                .ForMember(c => c.Attachments, opt => opt.Ignore())
                .ForMember(c => c.DelegationId, opt => opt.Ignore())
                .ForMember(c => c.Delegation, opt => opt.Ignore())
                .ForMember(c => c.WorkTimes, opt => opt.Ignore())
                .ForMember(c => c.LocalTransportExpensesAbroad, opt => opt.MapFrom(src => src.LocalTransportExpensesAbroad.ToDecimal()))
                .ForMember(c => c.AccommodationExpensesAbroad, opt => opt.MapFrom(src => src.AccommodationExpensesAbroad.ToDecimal()))
                .ForMember(c => c.TicketPrice, opt => opt.MapFrom(src => src.TicketPrice.ToDecimal()))

                .ForMember(c => c.TicketPriceCardPayValue, opt => opt.MapFrom(src => src.TicketPriceCardPayValue.ToDecimal()))
                .ForMember(c => c.LocalTransportExpenses, opt => opt.MapFrom(src => src.LocalTransportExpenses.ToDecimal()))
                .ForMember(c => c.LocalTransportExpensesCardPayValue, opt => opt.MapFrom(src => src.LocalTransportExpensesCardPayValue.ToDecimal()))
                .ForMember(c => c.AbroadLocalTransportExpensesCardPayValue, opt => opt.MapFrom(src => src.AbroadLocalTransportExpensesCardPayValue.ToDecimal()))
                .ForMember(c => c.AccommodationExpenses, opt => opt.MapFrom(src => src.AccommodationExpenses.ToDecimal()))
                .ForMember(c => c.AccommodationExpensesCardPayValue, opt => opt.MapFrom(src => src.AccommodationExpensesCardPayValue.ToDecimal()))

                .ForMember(c => c.AccommodationExpensesCardPay, opt => opt.MapFrom(src => src.AccommodationExpensesCardPayValue.ToDecimal() > 0))
                .ForMember(c => c.AbroadAccommodationExpensesCardPayValue, opt => opt.MapFrom(src => src.AbroadAccommodationExpensesCardPayValue.ToDecimal()))
                .ForMember(c => c.AbroadAccommodationExpensesCardPay, opt => opt.MapFrom(src => src.AbroadAccommodationExpensesCardPayValue.ToDecimal() > 0))

                .ForMember(c => c.TicketPriceCardPay, opt => opt.MapFrom(src => src.TicketPriceCardPayValue.ToDecimal() > 0))
                .ForMember(c => c.LocalTransportExpensesCardPay, opt => opt.MapFrom(src => src.LocalTransportExpensesCardPayValue.ToDecimal() > 0))
                .ForMember(c => c.AbroadLocalTransportExpensesCardPay, opt => opt.MapFrom(src => src.AbroadLocalTransportExpensesCardPayValue.ToDecimal() > 0))

                .ForMember(c => c.DateStart, opt => opt.MapFrom(src => src.StartDate.ToDateTime()))
                .ForMember(c => c.DateEnd, opt => opt.MapFrom(src => src.EndDate.ToDateTime()))
                .ForMember(c => c.AbroadDateStart, opt => opt.MapFrom(src => src.AbroadStartDate.ToDateTime()))
                .ForMember(c => c.AbroadDateEnd, opt => opt.MapFrom(src => src.AbroadEndDate.ToDateTime()))

                .ForMember(c => c.TimeStart, opt => opt.MapFrom(src => src.TimeStart.ToTimeSpan()))
                .ForMember(c => c.TimeEnd, opt => opt.MapFrom(src => src.TimeEnd.ToTimeSpan()))

                .ForMember(c => c.AbroadTimeStart, opt => opt.MapFrom(src => src.AbroadTimeStart.ToTimeSpan()))
                .ForMember(c => c.AbroadTimeEnd, opt => opt.MapFrom(src => src.AbroadTimeEnd.ToTimeSpan()))
                .ForMember(c => c.CommutingExpenses,
                    opt => opt.MapFrom(src => src.CommutingExpenses.Select(s => new CommutingExpense()
                        { City = s.City, CommutingType = s.CommutingType }))
                )
                .ForMember(c => c.Others,
                    opt => opt.MapFrom(src => src.Others.Select(s => new DelegationTripOther()
                    {
                        Cost = s.Cost.ToDecimal(),
                        CurrencyMid = s.CurrencyRateId == null ? s.CurrencyMid.ToDecimal() : null,
                        Name = s.Value,
                        CurrencyMode = s.CurrencyMode,
                        CardPay = s.CardPay,
                        CardPayValue = s.CardPay ? (s.CardPayValue.ToDecimal() > 0 ? s.CardPayValue.ToDecimal() : s.Cost.ToDecimal()) : 0,
                        CurrencyRateId = s.CurrencyRateId,
                        Day = s.Day.ToDateTime("yyyy-MM-dd"),
                        CountryId = s.CountryId
                    })));

            // This map lists no amounts, so TicketPrice and the other expense amounts reach the
            // entity through AutoMapper's name matching. Others copies Cost and CardPayValue as
            // given, with no fallback to Cost: CardPay true with CardPayValue 0 stays 0 here. The
            // flags still follow the above-zero rule, so a TicketPriceCardPayValue of 0 maps
            // TicketPriceCardPay to false. CurrencyMid is still dropped whenever CurrencyRateId is
            // set. CommutingExpenses copies only City and CommutingType, so any other member of
            // each new CommutingExpense keeps its default.
            profile.CreateMap<DelegationTripResource, DelegationTrip>()
                .ForMember(c => c.Id, opt => opt.Ignore())
                .ForMember(c => c.Attachments, opt => opt.Ignore())
                .ForMember(c => c.DelegationId, opt => opt.Ignore())
                .ForMember(c => c.Delegation, opt => opt.Ignore())
                .ForMember(c => c.WorkTimes, opt => opt.Ignore())


                .ForMember(c => c.AccommodationExpensesCardPay, opt => opt.MapFrom(src => src.AccommodationExpensesCardPayValue > 0))
                .ForMember(c => c.AbroadAccommodationExpensesCardPay, opt => opt.MapFrom(src => src.AbroadAccommodationExpensesCardPayValue > 0))

                .ForMember(c => c.TicketPriceCardPay, opt => opt.MapFrom(src => src.TicketPriceCardPayValue > 0))
                .ForMember(c => c.LocalTransportExpensesCardPay, opt => opt.MapFrom(src => src.LocalTransportExpensesCardPayValue > 0))
                .ForMember(c => c.AbroadLocalTransportExpensesCardPay, opt => opt.MapFrom(src => src.AbroadLocalTransportExpensesCardPayValue > 0))

                .ForMember(c => c.DateStart, opt => opt.MapFrom(src => src.StartDate.ToDateTime()))
                .ForMember(c => c.DateEnd, opt => opt.MapFrom(src => src.EndDate.ToDateTime()))
                .ForMember(c => c.TimeStart, opt => opt.MapFrom(src => src.TimeStart.ToTimeSpan()))
                .ForMember(c => c.TimeEnd, opt => opt.MapFrom(src => src.TimeEnd.ToTimeSpan()))
                .ForMember(c => c.AbroadDateStart, opt => opt.MapFrom(src => src.AbroadStartDate.ToDateTime()))
                .ForMember(c => c.AbroadDateEnd, opt => opt.MapFrom(src => src.AbroadEndDate.ToDateTime()))

                .ForMember(c => c.AbroadTimeStart, opt => opt.MapFrom(src => src.AbroadTimeStart.ToTimeSpan()))
                .ForMember(c => c.AbroadTimeEnd, opt => opt.MapFrom(src => src.AbroadTimeEnd.ToTimeSpan()))
                .ForMember(c => c.CommutingExpenses,
                    opt => opt.MapFrom(src => src.CommutingExpenses.Select(s => new CommutingExpense()
                        { City = s.City, CommutingType = s.CommutingType }))
                )
                .ForMember(c => c.Others,
                    opt => opt.MapFrom(src => src.Others.Select(s => new DelegationTripOther()
                    {
                        Cost = s.Cost,
                        CurrencyMid = s.CurrencyRateId == null ? s.CurrencyMid : null,
                        Name = s.Value,
                        CurrencyMode = s.CurrencyMode,
                        CardPay = s.CardPay,
                        CardPayValue = s.CardPayValue,
                        CurrencyRateId = s.CurrencyRateId,
                        Day = s.Day.ToDateTime("yyyy-MM-dd"),
                        CountryId = s.CountryId
                    })));
        }
    }
}
