namespace Application.Core.Models;

public enum HrEventType
{
    /// <summary>
    /// The underlying values follow declaration order: 0 for daily events, 1 for hourly events.
    /// </summary>
    zdarzenieDzienne, //Zdarzenie dzienne
    zdarzenieGodzinowe //Zdarzenie godzinowe
}
