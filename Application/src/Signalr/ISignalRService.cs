using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Settlement;

namespace Application.Signalr;

/// <summary>
/// Sends cache change notifications to clients over SignalR.
/// </summary>
public interface ISignalRService
{
    /// <summary>
    /// Wysyła wiadomość SignalR do konkretnego użytkownika
    /// </summary>
    /// <param name="companyId">Identyfikator firmy</param>
    /// <param name="userId">Identyfikator użytkownika</param>
    /// <param name="textKey">Klucz tłumaczenia komunikatu</param>
    Task SendMessage(Guid companyId, string userId, string textKey);

    /// <summary>
    /// Pushes changed work times so clients can refresh without reloading.
    /// </summary>
    Task WorkTimesUpdated(List<WorkTimeCacheModel> updatedWorkTimes);

    Task SettlementUpdated(List<SettlementCacheModel> updatedSettlements);
    /// <summary>
    /// Progress of a settlement import for one user.
    /// </summary>
    Task SettlementImportProgressNotify(string userId, int currentProgress);
    
    Task UserApplicationUpdated(List<UserApplicationCacheModel> updatedApplications);

    /// <summary>
    /// No payload, so clients must reload night hours themselves.
    /// </summary>
    Task NightHoursUpdated();
}
