/*
 * IOvertimeDxModel is one row per user and date: the schedule, then workday, holiday and day
 * totals, each with amounts collected, to transfer and transferred. IOvertimeManager calculates
 * overtime per day, per range or from a start date, and seeds and deletes it. It also builds month
 * views and balances, finds period start dates and reads company configuration.
 */
using Application.Controllers.ViewModels;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Controllers.Resources;
using Domain;
using Domain.Enums;

namespace Application.Core.Repositories.Overtimes;

public interface IOvertimeDxModel
{
    int Id { get; set; }
    string DisplayName { get; set; }
    string GroupName { get; set; }
    string UserId { get; set; }
    DateTime Date { get; set; }

    double Schedule { get; set; }

    // Workdays
    double HoursWorked { get; set; }

    /// <summary>
    /// The workday and holiday Dx totals are named in milliseconds, next to fields named in hours.
    /// </summary>
    double DxTotalFromWorkdaysMilliseconds { get; set; }
    
    double HoursCollected { get; set; }

    /// <summary>
    /// Liczone ręcznie TotalMilliseconds - HoursCollected
    /// </summary>
    double WorkedHoursToTransfer { get; set; }

    double WorkedHoursTransferred { get; set; }

    // Holidays
    double DxTotalFromHolidaysMilliseconds { get; set; }
    
    double HolidayHoursCollected { get; set; }

    /// <summary>
    /// Liczone ręcznie TotalMilliseconds - HoursCollected
    /// </summary>
    double HolidayHoursToTransfer { get; set; }

    double HolidayHoursTransferred { get; set; }

    // Sumy
    double DxTotalDays { get; set; }
    
    double DaysCollected { get; set; }

    double DaysToTransfer { get; set; }

    double DaysTransferred { get; set; }
}

public interface IOvertimeManager
{
    /// <summary>
    /// Builds a month calendar typed by month and day parameter models; language defaults to "pl".
    /// </summary>
    Task<CalendarMonth<GetOvertimeMonthViewMonthParams, GetOvertimeMonthViewDayParams>> GetOvertimesMonthView(int year,
        int month, string userId, Guid companyId, string language = "pl");

    Task RecalculateForUsers(List<string> userIds, Guid companyId);

    /// <summary>
    /// OvertimeSummaryCacheModel, the cache's model type, is also what GetOvertimes and FindSummary
    /// return.
    /// </summary>
    ICacheService<OvertimeSummary, OvertimeSummaryCacheModel> GetCache();

    Task<bool> SeedAsync(Guid companyId, DateTime startDate, bool remove = false);

    List<OvertimeSummaryCacheModel> GetOvertimes(string userId, Guid companyId);

    OvertimeTotalBalance GetTotalBalance(string userId, Guid companyId);

    Task CalculateDay(DateTime day, string userId, Guid companyId);

    Task<CompanyOvertimeConfiguration> TryGetOvertimeConfig(Guid companyId);

    /// <summary>
    /// Two overloads: a date range for listed users, or everything from a start date, with
    /// recalculateAll and removeBeforeSave both defaulting to false.
    /// </summary>
    Task Calculate(DateTime startDate, DateTime endDate, Guid companyId, List<string> userIds);

    Task Calculate(DateTime startDate, Guid companyId, bool recalculateAll = false, bool removeBeforeSave = false);
    /// <summary>
    /// Return Summary for user
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="userId"></param>
    /// <param name="companyId"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException">Summary not found</exception>
    OvertimeSummaryCacheModel FindSummary(int year, int month, string userId, Guid companyId);

    Dictionary<DateTime, UserOvertimeBalance> GetUserHistoryBalanceForMonth(int year, int month, string userId, Guid companyId);

    /// <summary>
    /// Returns the period start and also gives monthsToAdd through an out parameter;
    /// returnDateForFirstOpenedPeriod defaults to true.
    /// </summary>
    DateTime GetStartPeriodDate(string userId, Guid companyId, PeriodClosureLength length, DateTime periodDate, out int monthsToAdd, bool returnDateForFirstOpenedPeriod = true);

    /// <summary>
    /// userIds is optional and defaults to null.
    /// </summary>
    Task DeleteAllOvertimes(Guid companyId, IList<string> userIds = null);

    Task RecalculateDaysForFutureUserApplications(Guid companyId);

    Task ValidateReceivedApplications(DateTime startFrom, Guid companyId);

    Task<OvertimeCalculationType> GetCalculationType(Guid companyId);
}
