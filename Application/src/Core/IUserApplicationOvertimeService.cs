/*
 * Manages overtime balances tied to user applications: creating and recalculating them per billing
 * period, reporting overtime between two dates, collecting it as time or as whole days, and paying
 * it off. Most operations return a Result, and every async member takes an optional cancellation
 * token.
 */
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Overtimes;
using Domain;
using Domain.Common;

namespace Application.Core;

public interface IUserApplicationOvertimeService
{
    Task<Result> CreateBalanceAsync(UserApplication application, CancellationToken cancellationToken = default);
    Task<Result> CalculateBalanceForActualBillingPeriodAsync(Guid companyId, DateOnly today, CancellationToken cancellationToken = default);
    Task<UserApplicationOvertimePeriodBrief> GetBalancePeriodBriefForDateAsync(Guid companyId, string ownerId, DateTime date, CancellationToken cancellationToken = default);

    Task<Dictionary<string, UserApplicationOvertimePeriodBrief>> GetOvertimeBetweenDatesReport(Guid companyId, DateOnly startDate, DateOnly endDate,
        IEnumerable<string> userIds = null, CancellationToken cancellationToken = default);
    /// <summary>
    /// The plain and extended reports take the same inputs and differ only in the brief type per
    /// user. The overload below takes a single userId and returns one extended brief instead of a
    /// dictionary.
    /// </summary>
    Task<Dictionary<string, UserApplicationOvertimePeriodBriefExtended>> GetOvertimeBetweenDatesExtendedReport(Guid companyId, DateOnly startDate, DateOnly endDate,
        IEnumerable<string> userIds = null, CancellationToken cancellationToken = default);

    Task<UserApplicationOvertimePeriodBriefExtended> GetOvertimeBetweenDatesExtendedReport(Guid companyId, DateOnly startDate, DateOnly endDate,
        string userId, CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns a flat list of named monthly periodical briefs rather than a dictionary; its filter
    /// is a List, not an IEnumerable as in the dictionary reports.
    /// </summary>
    Task<List<UserApplicationOvertimeMonthlyPeriodicalBriefNamed>> GetOvertimeBetweenDatesExtendedReportAllUsers(Guid companyId, DateOnly startDate, DateOnly endDate,
        List<string> userIdsToFilter = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Time-based and whole-day collection take separate DTOs but share the company and asOwner
    /// inputs.
    /// </summary>
    Task<Result> CollectOvertimeAsync(Guid companyId, ApplicationOvertimeCollectTimeDto collectModel, bool asOwner, CancellationToken cancellationToken = default);
    Task<Result> CollectOvertimeDayAsync(Guid companyId, ApplicationOvertimeCollectDayDto collectModel, bool asOwner, CancellationToken cancellationToken = default);
    /// <summary>
    /// Unlike the next method, this one takes no amount to pay; both take the skipLockedHolidayTime
    /// flag.
    /// </summary>
    Task<Result> PayOffBillingPeriodAsync(Guid companyId, DateOnly date, string ownerId, bool skipLockedHolidayTime, CancellationToken cancellationToken = default);
    Task<Result> PayOffOvertimeAsync(Guid companyId, DateOnly date, TimeSpan timeToPay, string ownerId, bool skipLockedHolidayTime, CancellationToken cancellationToken = default);

    Task<List<OvertimeSummaryDxModel>> GetOvertimeSummaryDxModel(Guid companyId, bool onlySettled = false, CancellationToken cancellationToken = default);
    /// <summary>
    /// The only synchronous member; it works out from two user ids whether potentialManagerId may
    /// collect overtime for userId.
    /// </summary>
    bool CanCollectOvertime(Guid companyId, string potentialManagerId, string userId);
    Task<Result> ValidateBalanceCreationAsync(Guid companyId, string ownerId, DateTime startTime, DateTime endTime, CancellationToken cancellationToken = default);
}
