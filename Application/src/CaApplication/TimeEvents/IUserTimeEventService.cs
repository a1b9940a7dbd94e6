using System;
using System.Collections.Generic;

namespace Application.CaApplication.TimeEvents;

public interface IUserTimeEventService
{
    /// <summary>
    /// Zwraca zdarzenia w przedziale czasu pomiędzy początkiem i końcem, ograniczając zdarzenia do tych występujących w całości pomiędzy tymi datami.
    /// Pomija zdarzenia cofnięte.
    /// </summary>
    IEnumerable<IUserTimeEvent> EnumerateEventsBetween(Guid companyId, string userId, DateTime start, DateTime end);

    /// <summary>
    /// Zwraca zdarzenie z całego dnia, o ile takie zdarzenie występuje.
    /// Pomija zdarzenia cofnięte.
    /// </summary>
    IUserTimeEvent CheckWholeTimeEvent(Guid companyId, string userId, DateOnly date);
}
