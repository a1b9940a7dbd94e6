/*
 * MediatR query carrying a code string, answered with CurrencyByCodeBrief items.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Currencies.Queries.GetCurrenciesByCode;

public record GetCurrenciesByCodeQuery(string Code) : IRequest<ICollection<CurrencyByCodeBrief>>;
