using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Domain.WorkTimes;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrRounding;

/// <summary>
/// Wystawiony opcji zaokrąglenia czasu.
/// </summary>
/// <param name="Type">Rodzaj zaokrąglenia.</param>
/// <param name="Step">Krok zaokrąglenia.</param>
public sealed record UserHrRoundingOptionDto(
  WorkTimeRounding Type,
  int Step);

/// <summary>
/// Wystawiona macierz zaokrągleń rejestratora czasu użytkownika.
/// </summary>
/// <param name="EntranceOptions">Opcje dla zdarzenia wejścia.</param>
/// <param name="ExitOptions">Opcje dla zdarzenia wyjścia.</param>
public sealed record UserHrRoundingDto(
  IReadOnlyList<UserHrRoundingOptionDto> EntranceOptions,
  IReadOnlyList<UserHrRoundingOptionDto> ExitOptions);

/// <summary>
/// Zapytanie pobierające macierz zaokrągleń rejestratora czasu zalogowanego użytkownika.
/// </summary>
/// <param name="UserId">Identyfikator aktualnie zalogowanego użytkownika.</param>
public sealed record GetUserHrRoundingQuery(string UserId) : IQuery<UserHrRoundingDto>;
