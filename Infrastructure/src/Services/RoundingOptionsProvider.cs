/*
 * Resolves the rounding options (rounding type and step) for a user by priority: the user's own
 * RCP settings first, then HR rounding data from the repository, then company RCP settings, and
 * finally an empty result tagged None. Single-direction calls pass through GetOptionsAsync and
 * GetOptionsWithSourceAsync to ResolveDirectionWithSourceAsync. The pair method resolves Entrance
 * and Exit together, so each result takes both lists from one source. The batch method loads RCP,
 * HR and company data once, then picks a source for each user. Settings are read without tracking
 * and ordered by SortOrder.
 */
using Application.Abstractions;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Services;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Services;

internal sealed class RoundingOptionsProvider : IRoundingOptionsProvider
{
    private readonly IAppDbContext _context;
    private readonly IHrRoundingRepository _hrRoundingRepository;

    public RoundingOptionsProvider(IAppDbContext context, IHrRoundingRepository hrRoundingRepository)
    {
        _context = context;
        _hrRoundingRepository = hrRoundingRepository;
    }

    public async Task<List<ScheduleRoundingUserOptions>> GetOptionsAsync(Guid companyId,
        string userId,
        DateTime dateTime,
        ScheduleRoundingType type,
        int? hrElementId = null)
    {
        // Drops the source and keeps only the option list.
        var result = await GetOptionsWithSourceAsync(companyId, userId, dateTime, type, hrElementId);
        return result.Options;
    }

    public async Task<RoundingOptionsResolutionResult> GetOptionsWithSourceAsync(Guid companyId,
        string userId,
        DateTime dateTime,
        ScheduleRoundingType type,
        int? hrElementId = null)
    {
        return await ResolveDirectionWithSourceAsync(companyId, userId, dateTime, type, hrElementId);
    }

    private async Task<RoundingOptionsResolutionResult> ResolveDirectionWithSourceAsync(Guid companyId,
        string userId,
        DateTime dateTime,
        ScheduleRoundingType type,
        int? hrElementId)
    {
        // GetUserRcpOptions returns null when the user has no RCP rows for this direction. In that
        // case resolution falls through to HR, even if the user has RCP rows for the other
        // direction.
        var rcpOptions = await GetUserRcpOptions(companyId, userId, type);

        if (rcpOptions != null)
        {
            return new RoundingOptionsResolutionResult(rcpOptions, RoundingOptionsSource.User);
        }

        // The pattern below treats both a null and an empty HR list as "no HR data".
        var hrOptions = await _hrRoundingRepository.GetUserRoundingOptions(companyId, userId, dateTime, type, hrElementId);

        if (hrOptions is { Count: > 0 })
        {
            return new RoundingOptionsResolutionResult(hrOptions, RoundingOptionsSource.Hr);
        }

        var companyOptions = await GetCompanyOptionsAsync(companyId, type);

        if (companyOptions is { Count: > 0 })
        {
            return new RoundingOptionsResolutionResult(companyOptions, RoundingOptionsSource.Company);
        }

        // An empty list with source None lets callers tell "nothing configured" apart from an
        // explicitly configured source.
        return new RoundingOptionsResolutionResult([], RoundingOptionsSource.None);
    }

    /// <summary>
    /// Resolves both directions together. If the user has RCP settings configured,
    /// both Entrance and Exit are loaded from RCP. Otherwise both come from HR ranges
    /// if either direction has data there, then from company options, then defaults.
    /// </summary>
    public async Task<RoundingOptionsPairResolutionResult> GetOptionsPairWithSourceAsync(Guid companyId,
        string userId,
        DateTime dateTime)
    {
        // Loads every RCP row for the user, for both directions.
        var rcpSettings = await _context.ApplicationUserRcpSettings
            .AsNoTracking()
            .Where(s => s.CompanyId == companyId && s.UserId == userId)
            .ToListAsync();

        // Any RCP row makes the whole pair user-sourced. For example, a user with only Entrance
        // rows gets an empty Exit list with source User, and HR is never consulted.
        if (rcpSettings.Count > 0)
        {
            var rcpEntrance = GetRcpOptions(rcpSettings, ScheduleRoundingType.Entrance) ?? [];
            var rcpExit = GetRcpOptions(rcpSettings, ScheduleRoundingType.Exit) ?? [];
            return new RoundingOptionsPairResolutionResult(rcpEntrance, rcpExit, RoundingOptionsSource.User);
        }

        // No HR element id is passed here, unlike the single-direction path.
        var hrEntrance = await _hrRoundingRepository.GetUserRoundingOptions(companyId,
            userId,
            dateTime,
            ScheduleRoundingType.Entrance);

        var hrExit = await _hrRoundingRepository.GetUserRoundingOptions(companyId,
            userId,
            dateTime,
            ScheduleRoundingType.Exit);

        // Data in either direction is enough to return both HR lists, so one of them may be empty.
        if (hrEntrance.Count > 0 || hrExit.Count > 0)
        {
            return new RoundingOptionsPairResolutionResult(hrEntrance, hrExit, RoundingOptionsSource.Hr);
        }

        // GetCompanyOptionsAsync returns null when nothing is configured, so the null is turned
        // into an empty list before counting.
        var companyEntrance = await GetCompanyOptionsAsync(companyId, ScheduleRoundingType.Entrance) ?? [];
        var companyExit = await GetCompanyOptionsAsync(companyId, ScheduleRoundingType.Exit) ?? [];

        if (companyEntrance.Count > 0 || companyExit.Count > 0)
        {
            return new RoundingOptionsPairResolutionResult(companyEntrance, companyExit, RoundingOptionsSource.Company);
        }

        return new RoundingOptionsPairResolutionResult([], [], RoundingOptionsSource.None);
    }

    public async Task<Dictionary<string, List<ScheduleRoundingUserOptions>>> GetOptionsForUsersAsync(Guid companyId,
        ICollection<string> userIds,
        ScheduleRoundingType type)
    {
        var result = new Dictionary<string, List<ScheduleRoundingUserOptions>>(userIds.Count);

        // User-level RCP settings — for users that have them, nothing else matters
        var userRcpSettings = await _context.ApplicationUserRcpSettings
            .AsNoTracking()
            .Where(s => s.CompanyId == companyId && userIds.Contains(s.UserId))
            .ToListAsync();

        // Fetches HR ranges for all requested users in one call. The ranges for each user are
        // picked from this set inside the loop.
        var hrRanges = await _hrRoundingRepository.GetUserRoundingOptions(companyId, userIds, type);

        // Company options — only needed as ultimate fallback, shared across all users
        var companyOptions = await GetCompanyOptionsAsync(companyId, type);

        foreach (var userId in userIds)
        {
            // Filters the preloaded rows in memory, so the loop issues no further queries.
            var userRcp = GetRcpOptions(userRcpSettings.Where(s => s.UserId == userId), type);
            if (userRcp != null)
            {
                result[userId] = userRcp;
                continue;
            }

            // HR ranges are matched against the current local time, not a caller-supplied date. A
            // null range set yields no HR options.
            var hrOptions = hrRanges == null
                ? []
                : ScheduleRoundingUserOptionsRange.GetUserRoundingOptions(DateTime.Now, userId, hrRanges);

            if (hrOptions.Count > 0)
            {
                result[userId] = hrOptions;
                continue;
            }

            // Every user id gets an entry, empty if the company has no options. A repeated id
            // simply overwrites its own key.
            result[userId] = companyOptions ?? [];
        }

        return result;
    }

    private async Task<List<ScheduleRoundingUserOptions>?> GetUserRcpOptions(Guid companyId,
        string userId,
        ScheduleRoundingType type)
    {
        var rcpSettings = await _context.ApplicationUserRcpSettings
            .AsNoTracking()
            .Where(s => s.CompanyId == companyId && s.UserId == userId)
            .ToListAsync();

        return GetRcpOptions(rcpSettings, type);
    }

    /// <summary>
    /// Keeps the rows for the requested direction, orders them by SortOrder and maps them to
    /// options. It returns null for null input or no matching rows, and callers read that as "no
    /// RCP settings for this direction".
    /// </summary>
    private static List<ScheduleRoundingUserOptions>? GetRcpOptions(IEnumerable<ApplicationUserRcpSettings>? settings, ScheduleRoundingType type)
    {
        var rcpSettings = settings?
            .Where(s => s.Direction == type)
            .OrderBy(s => s.SortOrder)
            .Select(s => new ScheduleRoundingUserOptions { Type = s.RoundingType, Step = s.RoundingStep })
            .ToList();

        return rcpSettings is { Count: > 0 } ? rcpSettings : null;
    }

    /// <summary>
    /// Retrieves options configured at the company level for the specified rounding type.
    /// Returns <see langword="null"/> if no options are defined for this company and type.
    /// Used as the lowest priority fallback when calculating rounding options.
    /// </summary>
    private async Task<List<ScheduleRoundingUserOptions>?> GetCompanyOptionsAsync(Guid companyId, ScheduleRoundingType type)
    {
        var companyRcpSettings = await _context.CompanyRcpSettings
            .AsNoTracking()
            .Where(c => c.CompanyId == companyId && c.Direction == type)
            .OrderBy(c => c.SortOrder)
            .Select(c => new ScheduleRoundingUserOptions { Type = c.RoundingType, Step = c.RoundingStep })
            .ToListAsync();

        return companyRcpSettings.Count > 0 ? companyRcpSettings : null;
    }
}
