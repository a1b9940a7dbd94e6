using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.DayPatterns.Queries;

/// <summary>
/// Takes no parameters and returns every day pattern of the caller's company as one list.
/// </summary>
public sealed record GetDayPatternsQuery : IQuery<List<DayPatternListItemResponse>>;
