/*
 * MediatR query carrying day and code strings, answered with one CurrencyByDayBrief.
 */
using MediatR;

namespace Application.CaApplication.Currencies.Queries.GetCurrencyByDay;

public record GetCurrencyByDayQuery(string Day, string Code) : IRequest<CurrencyByDayBrief>;
