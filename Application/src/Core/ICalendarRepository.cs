/*
 * Repository contract for calendar patterns and attendance. It imports definitions and user period
 * patterns for a company, adds and updates day and period patterns, notifies day pattern
 * listeners, exports patterns and generates the default table configuration. It also provides user
 * lookups, the attendance list for a day, a user's free days between two dates, and a check on
 * whether one user may remove another user's RCP entries.
 */
using Application.Controllers.Resources;
using Domain;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CsvHelper.Configuration.Attributes;
using Domain.Common;

namespace Application.Core
{
    public interface ICalendarRepository
    {
        Task ImportDefinitions(Guid companyId, bool onlyDefinitions = false);
        Task ImportUsersPatterns(Company company, IReadOnlyCollection<PatternPeriod> patternPeriods);
        Task<PatternDay> AddToDatabaseDayPattern(CreateDayPatternModel model, Guid companyId);
        Task<PatternPeriod> AddToDatabasePeriodPattern(CreatePeriodPatternModel model, Guid companyId);
        Task UpdateDayPattern(UpdateDayPatternModel model, Guid companyId);
        Task NotifyDayPatternListeners(Guid companyId);
        Task<int> UpdatePeriodPattern(UpdatePeriodPatternModel model, Guid companyId);
        Task<Result> ExportPatterns(Company company);
        Task GenerateDefaultTableConfiguration(Guid companyId);
        UsersLookupResource GetUsersLookupResource(Guid companyId, string userId);
        /// <summary>
        /// By default the list holds at most 50 results, start hours are validated, no report id is
        /// set and archival users are hidden.
        /// </summary>
        Task<GetAttendanceListResponse> GetAttendanceList(string userId, Guid companyId, DateTime day,
            int resultLimit = 50, bool validateStartHours = true, int? reportId = null, bool showArchivalUsers = false);
        Task<List<DateOnly>> GetUserFreeDaysBetween(DateTime startDate, DateTime endDate, string userId, Guid companyId);
        bool CanRemoveUserRcp(string removerId, string userId, Guid companyId);
    }
}
