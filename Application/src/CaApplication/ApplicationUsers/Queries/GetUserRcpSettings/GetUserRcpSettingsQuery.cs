using Application.Core.Services;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserRcpSettings;

/// <summary>
/// Wystawiony opcji rejestratora czasu pracy użytkownika.
/// </summary>
/// <param name="EntranceOptions">Opcje dla zdarzenia wejścia.</param>
/// <param name="ExitOptions">Opcje dla zdarzenia wyjścia.</param>
public sealed record UserRcpSettingsDto(
  IReadOnlyList<UserRcpSettingsOptionDto> EntranceOptions,
  IReadOnlyList<UserRcpSettingsOptionDto> ExitOptions);

/// <summary>
/// Zapytanie pobierające ustawienia rejestratora czasu pracy zalogowanego użytkownika.
/// </summary>
/// <param name="UserId">Identyfikator aktualnie zalogowanego użytkownika.</param>
public sealed record GetUserRcpSettingsQuery(string UserId) : IQuery<UserRcpSettingsDto>;
