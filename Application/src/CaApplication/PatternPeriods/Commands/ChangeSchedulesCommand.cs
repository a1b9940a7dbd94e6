using System.Collections.Generic;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.PatternPeriods.Commands;

/// <summary>
/// Zamiana (swap) grafiku starego na nowy dla wskazanej listy pracowników i ich wybranych dat.
/// </summary>
/// <param name="UserDates">Para &lt;userId, dates[]&gt; z wyborem pracowników, którzy mają zamienić grafik.</param>
/// <param name="TimeDefinition">Definicje czasów grafiku (stary oraz nowy).</param>
/// <param name="PatternPeriodId">Identyfikator okresu grafiku.</param>
public sealed record ChangeSchedulesCommand(
    List<UserIdDatesChangeSchedules> UserDates, 
    ChangeSchedulesTimeDefinition TimeDefinition,
    int PatternPeriodId) : IRequest<Result>;
