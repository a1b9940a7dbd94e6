using Application.Core.Helpers;
using Domain.Enums;

namespace Application.Core.Services;

/// <summary>
/// Źródło zaokrągleń zwrócone przez <see cref="IRoundingOptionsProvider.GetOptionsWithSourceAsync"/>.
/// </summary>
public enum RoundingOptionsSource
{
    /// <summary>Wyjątek per-user (UserApplication dla User-typed application).</summary>
    User,
    /// <summary>Komponentowy rozjazd HR (aktualny lub historyczny).</summary>
    Hr,
    /// <summary>Fallback do domyślnej konfiguracji firmy (SettlementTypeEntry).</summary>
    Company,
    /// <summary>Brak zaokrągleń — typ ApproveAndRejectGeneratedOvertimesTimeMode wyłącza zaokrąglanie.</summary>
    None,
}

/// <summary>
/// Centralne źródło prawdy dla parametrów zaokrąglania używanych w całej aplikacji.
/// Decyduje o 4-watwowej hierarchii (spec §3): UserApp → HR → Company → none.
/// </summary>
public interface IRoundingOptionsProvider
{
    /// <summary>
    /// Resolwuje pojedynczy wpis zaokrągleń dla konkretnego użytkownika i kontekstu.
    /// </summary>
    /// <param name="hrElementId">
    /// Opcjonalne id komponentu HR dla niestandardowych schedule-elementów.
    /// </param>
    Task<List<ScheduleRoundingUserOptions>> GetOptionsAsync(
        Guid companyId,
        string userId,
        DateTime dateTime,
        ScheduleRoundingType type,
        int? hrElementId = null);

    /// <summary>
    /// Wariant <see cref="GetOptionsAsync"/> zwracający informację o źródle
    /// wybranej konfiguracji.
    /// </summary>
    Task<RoundingOptionsResolutionResult> GetOptionsWithSourceAsync(
        Guid companyId,
        string userId,
        DateTime dateTime,
        ScheduleRoundingType type,
        int? hrElementId = null);

    /// <summary>
    /// Para (Planned, Actual) resolution dla user/timestamp — używane zamiast
    /// dwóch separatnych <see cref="GetOptionsAsync"/> calli.
    /// </summary>
    Task<RoundingOptionsPairResolutionResult> GetOptionsPairWithSourceAsync(
        Guid companyId,
        string userId,
        DateTime dateTime);

    /// <summary>
    /// Batch wariant dla list użytkowników.
    /// </summary>
    Task<Dictionary<string, List<ScheduleRoundingUserOptions>>> GetOptionsForUsersAsync(
        Guid companyId,
        ICollection<string> userIds,
        ScheduleRoundingType type);
}
