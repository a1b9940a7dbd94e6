using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.WorkingNorm;

public interface IWorkingNormService
{
    /// <summary>
    /// Zwraca godzinę rozpoczęcia pracy dla pojedynczego użytkownika na dany dzień.
    /// Null gdy w danym dniu użytkownik nie ma wymiaru (wolne).
    /// </summary>
    Task<DateTime?> GetWorkingDayStartAsync(Guid companyId, string userId, DateOnly date, CancellationToken cancellationToken = default);

    /// <summary>
    /// Zwraca godziny rozpoczęcia pracy dla wielu użytkowników i wielu dni w jednym batchu.
    /// Klucz zawiera stringowy UserId (jest to PK użytkownika – UniqueId jest unikalne tylko w ramach Kadrowego, a tu mogą
    /// pojawić się równoległe integracje HR). Wartość null oznacza, że użytkownik ma wolne w danym dniu (brak wymiaru).
    /// Użytkownicy bez ważnego wymiaru i bez wzorca nie pojawiają się w wyniku.
    /// </summary>
    Task<Dictionary<UserWorkingDayStart, DateTime?>> GetWorkingDayStartManyAsync(Guid companyId, List<string> userIds, IEnumerable<DateOnly> dates, CancellationToken cancellationToken = default);
}
