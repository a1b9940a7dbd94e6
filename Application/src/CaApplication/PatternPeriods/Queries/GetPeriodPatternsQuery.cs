/*
 * A query with no parameters whose result is a list of period pattern list items.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.PatternPeriods.Queries;

public sealed record GetPeriodPatternsQuery : IQuery<List<PeriodPatternListItemResponse>>;
