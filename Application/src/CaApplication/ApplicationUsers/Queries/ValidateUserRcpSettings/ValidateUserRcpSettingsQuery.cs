using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.ValidateUserRcpSettings;

/// <summary>
/// Zapytanie walidacyjne RCP dla użytkownika przez jego id.
/// Dla wejścia i wyjścia: oblicza zaokrągloną godzinę wg ustawień użytkownika.
/// </summary>
/// <param name="UserId">Id użytkownika.</param>
/// <param name="EntranceTime">Godzina wejścia (HH:mm).</param>
/// <param name="ExitTime">Godzina wyjścia (HH:mm).</param>
public sealed record ValidateUserRcpSettingsQuery(
    string UserId,
    string EntranceTime,
    string ExitTime) : IQuery<ValidateUserRcpSettingsDto>;
