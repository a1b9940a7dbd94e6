/*
 * MediatR request carrying a UnixTimestamp start date; its handler answers with
 * CurrencyRequestLogBrief items.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.CurrencyRequestLogs.Queries.GetCurrencyRequestLogs;

public record GetCurrencyRequestLogsQuery(UnixTimestamp StartDate) : IRequest<ICollection<CurrencyRequestLogBrief>>;
