/*
 * Parameterless MediatR request whose handler answers with a collection of CurrencyCountryBrief
 * items.
 */
using MediatR;
namespace Application.CaApplication.Currencies.Queries.GetCurrencyCountries;

public record GetCurrencyGroupedByCodeQuery : IRequest<ICollection<CurrencyCountryBrief>>;
