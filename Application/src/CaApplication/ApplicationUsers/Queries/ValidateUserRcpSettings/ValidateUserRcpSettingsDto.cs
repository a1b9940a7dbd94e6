using Application.Core.Services;
using Domain.WorkTimes;

namespace Application.CaApplication.ApplicationUsers.Queries.ValidateUserRcpSettings;

/// <summary>
/// DTO wyniku walidacji RCP użytkownika.
/// Zawiera wejście/wyjście oraz godziny wg grafiku.
/// </summary>
public sealed record ValidateUserRcpSettingsDto(
    // Entrance
    string EntranceTime,
    string RoundedEntranceTime,
    bool EntranceRounded,
    WorkTimeRounding? EntranceAppliedType,
    int? EntranceAppliedStep,
    RoundingOptionsSource EntranceSource,
    int EntranceOptionsCount,
    // Exit
    string ExitTime,
    string RoundedExitTime,
    bool ExitRounded,
    WorkTimeRounding? ExitAppliedType,
    int? ExitAppliedStep,
    RoundingOptionsSource ExitSource,
    int ExitOptionsCount,
    // Schedule (entrance only)
    string? ScheduleEntrance,
    // Schedule (exit only)
    string? ScheduleExit
);
