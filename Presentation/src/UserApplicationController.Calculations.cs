/*
 * Serves user-application endpoints that compute numbers for a request: hour or day balances,
 * periodic day counts, overtime and vacation balances, conflicting applications, week-by-week
 * calendar series and distinct application names. Definitions come from _applicationCache and
 * submitted applications from _userApplicationCache. Per-user HR element values are read through
 * the cached user from _repository.User. _CalculateBalance and the private CalculatePlannedDays do
 * the work behind their public actions, which only turn nulls and exceptions into 400 or 404
 * responses. CalculateDailyNorm is shared by the balance and overtime paths.
 */
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid;
using Application.Core.Solid.Cache;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Globalization;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.DomainExtensions;
using Domain.Abstractions;
using Domain.Common;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        /// <summary>
        /// Returns the given user's non-rejected applications that conflict with the definition
        /// whose HR event ERP id equals definitionId. The search looks only at definitions that
        /// have conflicts or a work-time conflict. A definition without an HR event maps to ERP id
        /// -1, so passing -1 matches such definitions.
        /// </summary>
        List<ApplicationConflictItem> GetConflictDates(int definitionId, string userId)
        {
            var companyId = GuidCompanyId;
            var definitions = _applicationCache.GetCache().GetByCompanyId(companyId).ToList();
            var application = definitions
                .Where(a => 
                    a.HrEventDefinition?.Conflicts.Count > 0 || a.WorkTimeConflict).Select(a => 
                    new { a.Id, a.HrEventDefinitionId, DefinitionErpId = a.HrEventDefinition?.ErpId ?? -1, a.WorkTimeConflict })
                .FirstOrDefault(c => c.DefinitionErpId == definitionId);
            // No conflicting definition means nothing can conflict, so an empty list is returned
            // before the user-application cache is touched.
            if(application == null)
                return [];

            // With WorkTimeConflict set, the condition holds for every company definition.
            // Otherwise a definition is kept only if its HR event lists the found definition's
            // HrEventDefinitionId among its conflicts.
            var applications = definitions.Where(c => 
                application.WorkTimeConflict || (application.HrEventDefinitionId.HasValue && c.HrEventDefinition?.Conflicts.Any(cc => cc.Id == application.HrEventDefinitionId.Value) == true)).ToList();

            // Dates are cut to midnight before conversion to Unix time. StartTime and EndTime keep
            // only the time of day, and stay null when the application has no time.
            return _userApplicationCache.GetCache().GetByDefinitions(applications).RemoveRejected().Where(a => a.UserId == userId).Select(a => new ApplicationConflictItem
            {
                Name = a.DefinitionName,
                StartDate = a.StartDate.Date.ToUnixTimestamp(),
                EndDate = a.EndDate.Date.ToUnixTimestamp(),
                HasTime = a.HasTime(),
                StartTime = a.StartTime.HasValue ? TimeOnly.FromDateTime(a.StartTime.Value) : null,
                EndTime = a.EndTime.HasValue ? TimeOnly.FromDateTime(a.EndTime.Value) : null,
                ApplicationId = a.ApplicationId
            }).ToList();
        }

        /// <summary>
        /// Stores the file through the repository under the current company and user. When the call
        /// completes, the action returns an empty success response.
        /// </summary>
        [HttpPost("attachment/{userApplicationId}")]
        [Authorize(Policy = AuthRoles.CanApplication)]
        public async Task UploadAttachment(int userApplicationId, IFormFile file)
        {
            await _repository.UserApplication.UploadAttachment(file, userApplicationId, GuidCompanyId, UserId);
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("attachment/{id}")]
        public async Task<IActionResult> DownloadAttachment(int id)
        {
            var attachment = await _repository.UserApplication.DownloadAttachment(id, GuidCompanyId);

            // The checks run in this order: a present attachment with zero length gives "File is
            // empty". A missing attachment makes both null-conditional checks fall to the second
            // message, because null == 0 is false.
            if (attachment?.FileLength == 0)
                return BadRequest("File is empty");
            if (attachment?.FileBytes is null)
                return BadRequest("Error, Attachment was not found or Access Denied");

            var cd = new System.Net.Mime.ContentDisposition
            {
                FileName = attachment.NameNormalize,
                Inline = false
            };

            // The generic content type and a download name make the browser save the file instead
            // of showing it. The ContentDisposition object is only used to carry the normalized
            // name.
            return File(attachment.FileBytes, "application/force-download", cd.FileName);
        }

        /// <summary>
        /// This route adds the start and end times and forwards to CalculateBalance, so both routes
        /// share one error handling.
        /// </summary>
        [Authorize]
        [HttpGet("calculate-balance/{userId}/{startDate}/{endDate}/{applicationId}/{startTime}/{endTime}")]
        public async Task<IActionResult> CalculateBalanceWithTime(string userId, UnixTimestamp startDate,
            UnixTimestamp endDate, int applicationId, string startTime, string endTime)
        {
            return await CalculateBalance(userId, startDate, endDate, applicationId, startTime, endTime);
        }

        [Authorize]
        [HttpGet("calculate-balance/{userId}/{startDate}/{endDate}/{applicationId}")]
        public async Task<IActionResult> CalculateBalance(string userId, UnixTimestamp startDate, UnixTimestamp endDate,
            int applicationId, string startTime = null, string endTime = null)
        {
            // NoNullAllowedException carries the name given when it was thrown, such as
            // "applicationConfig" or "startTime", which becomes the 400 body. Any other failure is
            // logged and hidden behind a generic message.
            try
            {
                var balance = await _CalculateBalance(userId, startDate, endDate, applicationId, startTime, endTime);
                return Ok(balance);
            }

            catch (NoNullAllowedException e)
            {
                return BadRequest(e.Message);
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                return BadRequest("Unknown exception");
            }
        }

        [HttpPost("periodic-days-count")]
        public async Task<IActionResult> CalculatePeriodicDaysCount([FromBody] PeriodDaysCountRequest request)
        {
            var startDate = request.StartDate;
            var period = request.Period;
            var userId = request.UserId;
            var config = _applicationCache.GetCache()
                .Where(c => c.Id == request.ApplicationId)
                .Select(c => new { c.PeriodicApplicationOnlyInWorkDays, c.AllowPeriodicApplications })
                .FirstOrDefault();
            // All three checks return 400. A missing definition, a definition that does not allow
            // periodic applications, and a request without a period are each rejected before any
            // date work.
            if (config is null)
                return BadRequest("Application not found");
            if (config.AllowPeriodicApplications is false)
                return BadRequest(
                    "The application configuration does not allow the periodic creation or absence of a periodic object.");
            if(period is null)
                return BadRequest(
                    "The application configuration does not allow the periodic creation or absence of a periodic object.");

            // The start date is taken at midnight, and the period is given that start before its
            // dates are read, so the end date below follows from this request's start.
            var start = startDate.ToDateTime(TimeOnly.MinValue);
            period.SetPeriodStart(start);
            // The last periodic date bounds the free-day lookup, so only free days inside the
            // period's own range are fetched.
            var endForApplication = period.GetPeriodicalDates().LastOrDefault().ToDateTime(TimeOnly.MinValue);
            if (config.PeriodicApplicationOnlyInWorkDays)
            {
                // Free days are removed from the period, and the count below re-reads the dates
                // after that removal.
                var activeDaysRange = await _calendarRepository.GetUserFreeDaysBetween(start, endForApplication, userId, GuidCompanyId);
                // remove days from list if they are marked as work-free
                period.SkipDates(activeDaysRange);
            }

            return Ok(period.GetPeriodicalDates().Count());
        }

        /// <summary>
        /// Calculates user applications balance
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="startDate">Start Date</param>
        /// <param name="endDate">End Date</param>
        /// <param name="applicationId">Application definition ID</param>
        /// <param name="startTime">Optional start hour</param>
        /// <param name="endTime">Optional end hour</param>
        /// <returns>A <see cref="double"/> object that contains user applications balance</returns>
        async Task<double> _CalculateBalance(string userId, UnixTimestamp startDate, UnixTimestamp endDate,
            int applicationId,
            string startTime = null, string endTime = null)
        {
            var companyId = GuidCompanyId;

            // Reads only the fields that pick the calculation path from the cached definition with
            // this id. The three branches below are tried in order, and the first that applies
            // returns.
            var applicationConfig = _applicationCache.GetCache().Where(c => c.Id == applicationId).Select(c =>
                new
                {
                    c.CalculationType, c.DailyWorkingTimeNormElementId, c.DailyWorkingTimeNormParentId,
                    c.OmitScheduleCheckForCountedInDays, c.DateType, c.TimeRequired
                }).FirstOrDefault();

            // the application definition has not been found
            if (applicationConfig is null)
                throw new NoNullAllowedException("applicationConfig");

            // A one-day application that requires a time is measured in hours between the two
            // times. For example, 8:00 to 16:30 gives 8.5. A start after the end is moved to the
            // end, so 17:00 to 9:00 gives 0 rather than a negative value.
            if (applicationConfig.DateType == ApplicationDateType.OneDay && applicationConfig.TimeRequired)
            {
                if(string.IsNullOrWhiteSpace(startTime) || string.IsNullOrWhiteSpace(endTime))
                    throw new NoNullAllowedException("startTime");

                var start = startTime.ToTimeSpan();
                var end = endTime.ToTimeSpan();
                if (start > end)
                    start = end;
                var timeRange = end - start;

                return timeRange.TotalHours;
            }

            // skip business calendar and daily working time norm calculation
            if (applicationConfig.OmitScheduleCheckForCountedInDays && !applicationConfig.TimeRequired)
            {
                // Counts calendar days inclusively with no schedule check: the 1st to the 3rd
                // gives 2 + 1 = 3. TimeSpan.Days drops partial days, so times of day on the
                // timestamps can lower the count.
                var start = startDate.ToDateTime();
                return (endDate.ToDateTime() - start).Days + 1;
            }

            // The norm is read at today's date, not at the requested range. It stays null when no
            // norm element is configured or the user has no value.
            double? dailyWorkingTimeNorm = null;
            if (applicationConfig.DailyWorkingTimeNormElementId.HasValue)
            {
                var now = DateTime.Today;
                dailyWorkingTimeNorm = await CalculateDailyNorm(now, userId,
                    applicationConfig.DailyWorkingTimeNormElementId.Value,
                    applicationConfig.DailyWorkingTimeNormParentId, companyId);
            }

            // Without a norm, 8 hours per day is passed to the repository calculation.
            return await _repository.User.CalculateBalance(userId, companyId, applicationConfig.CalculationType,
                startDate.ToDateTime(), endDate.ToDateTime(), dailyWorkingTimeNorm.GetValueOrDefault(8d));
        }

        private async Task<double?> CalculateDailyNorm(DateTime dateTime, string userId, int elementId,
            int? parentId,
            Guid companyId)
        {
            // A user missing from the cache or an element with no value both give null. The period
            // dates that GetElementValue reports are discarded here.
            var structureElementValue = _repository.User.FindFromCache(userId)
                ?.GetElementValue(companyId, dateTime, elementId, parentId, out _, out _);

            if (structureElementValue is null)
                return null;

            // The stored element value is converted from its time form to a decimal number.
            return structureElementValue.ExtractDecimalTime();
        }

        [Authorize]
        [HttpGet("overtime-balance")]
        public async Task<IActionResult> GetUserOvertimeBalance(int applicationId, string userId, string day)
        {
            var dateTime = day.ToDateTime();
            // The day must parse with DateTimeExtensions.DateOnlyFormat; otherwise the request is
            // rejected before any lookup.
            var startDate = DateTimeExtensions.TryParse(day, DateTimeExtensions.DateOnlyFormat);
            if (startDate is null)
                return BadRequest();

            ApplicationUser user = null;

            // userId is optional. Without it, no balance is read and Balance is reported as 0,
            // while a given id that is missing from the cache gives 400.
            if (userId is not null)
            {
                user = _repository.User.FindFromCache(userId);

                if (user is null)
                    return BadRequest();
            }

            var companyId = GuidCompanyId;
            var application = _applicationCache.GetCache().Where(c => c.Id == applicationId).Select(c =>
                new
                {
                    c.CalendarWorkingTimeNormElementId, c.CalendarWorkingTimeNormParentId,
                    c.OvertimeBalanceAccountId, c.OvertimeBalanceAccountParentId
                }).FirstOrDefault();

            if (application is null)
                return BadRequest();

            TimeSpan balanceTime = default;
            string balance = null;
            DateTime? startPeriodDate = null, endPeriodDate = null;

            if (application.OvertimeBalanceAccountId.HasValue && user is not null)
            {
                balance = user.GetElementValue(companyId, startDate.Value,
                    application.OvertimeBalanceAccountId.Value,
                    application.OvertimeBalanceAccountParentId,
                    out startPeriodDate,
                    out endPeriodDate);

                // A balance value that does not parse as decimal hours leaves balanceTime at zero
                // instead of failing the request.
                if (TimeSpanExtensions.TryParseDecimalHours(balance, out var balanceValue))
                    balanceTime = balanceValue;
            }

            double? calendarDayPlanned = null;
            if (application.CalendarWorkingTimeNormElementId.HasValue)
            {
                var result = await CalculateDailyNorm(startDate.Value, userId, application.CalendarWorkingTimeNormElementId.Value,
                    application.CalendarWorkingTimeNormParentId, companyId);
                if (result.HasValue)
                    calendarDayPlanned = result.Value;
            }

            // Both numbers are written with the invariant culture, so 7.5 hours is always "7.5"
            // and never "7,5". CalendarDayPlanned is null when no norm element is configured or no
            // value is found.
            return Ok(new
            {
                Balance = balanceTime.TotalHours.ToString(CultureInfo.InvariantCulture),
                CalendarDayPlanned = calendarDayPlanned?.ToString(CultureInfo.InvariantCulture),
            });
        }

        [Authorize]
        [HttpGet("calculate-days/{userId}/{startDate}/{endDate}")]
        public async Task<IActionResult> CalculateDays(string userId, UnixTimestamp startDate, UnixTimestamp endDate)
        {
            // The repository returns a tuple. Its calendar-day count becomes total and its work
            // days become items.
            var days = await _userApplicationRepository.CalculateWorkDays(userId, startDate.ToDateTime(),
                endDate.ToDateTime(), GuidCompanyId);
            return Ok(new
            {
                total = days.calendarDays,
                items = days.workDays
            });
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("continuity-days-invalidated")]
        public IActionResult ContinuityDaysInvalidated([FromQuery(Name = "userId")] string userId,
            [FromQuery(Name = "year")] int year,
            [FromQuery(Name = "applicationId")] int applicationId,
            [FromQuery(Name = "startDate")] UnixTimestamp startDate,
            [FromQuery(Name = "endDate")] UnixTimestamp endDate)
        {
            if (string.IsNullOrWhiteSpace(userId))
                return BadRequest("UserId is null");

            if (endDate < startDate)
                return BadRequest("Bad dates");

            // Counts days inclusively by date only: the 1st to the 5th gives 5. The early check
            // keeps the count at least 1.
            var calculatedDays = (endDate.ToDateTime().Date - startDate.ToDateTime().Date).Days + 1;
            var valid = _userApplicationRepository.RequiredContinuityDaysValidated(userId, year, applicationId,
                calculatedDays);

            // The response is the negation of the repository check, so true means the required
            // continuity days are not met.
            return Ok(!valid);
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("plannedDays/{applicationId}/{userId}/{milliseconds}")]
        public IActionResult CalculatePlannedDays(int applicationId, string userId, UnixTimestamp milliseconds)
        {
            var companyId = GuidCompanyId;
            var result = CalculatePlannedDays(applicationId, userId, milliseconds, companyId);
            
            // The helper returns null when either the cached user or the application definition is
            // missing, and both cases become 404.
            if(result is null)
                return NotFound();
            
            return Ok(result);
        }

        CalculatedPlannedDaysResponse CalculatePlannedDays(int applicationId, string userId, UnixTimestamp milliseconds, Guid companyId)
        {
            var user = _repository.User.FindFromCache(userId);
            if (user is null)
                return null;
            var day = milliseconds.ToDateTime();

            var application = _applicationCache.GetCache().FirstOrDefault(c => c.Id == applicationId);
            if (application is null)
                return null;

            // Reads the vacation balance element at the requested day, and also takes the start
            // and end of the balance period that the value belongs to.
            var balance = user.GetElementValue(companyId, day, application.VacationBalanceId,
                application.VacationBalanceParentId,
                out var startPeriodDate, out var endPeriodDate);

            var plannedDays = _repository.UserApplication.GetPlannedDays(GuidCompanyId, day, userId,
                applicationId);

            // When BalanceForTheNextYearInvalid holds for this day and period start, the balance
            // is dropped, so the response carries no vacation balance.
            if (application.BalanceForTheNextYearInvalid(day, startPeriodDate))
                balance = null;
            
            // A parseable balance is rewritten as total hours in invariant form. Otherwise it
            // keeps its raw string, or stays null.
            if (TimeSpanExtensions.TryParseDecimalHours(balance, out var timeSpanValue))
                balance = timeSpanValue.TotalHours.ToString(CultureInfo.InvariantCulture);

            return new CalculatedPlannedDaysResponse
            {
                PlannedDays = plannedDays.GetValueOrDefault(),
                VacationBalance = balance,
                StartDate = startPeriodDate,
                EndDate = endPeriodDate
            };
        }

        /// <summary>
        /// Builds week-by-week calendar series that end about six months from now. For each day, it
        /// counts the applications whose date range covers that day and lists "owner • definition"
        /// tooltips. Applications are read through dynamic, so every item must expose StartDate,
        /// EndDate, OwnerName and DefinitionName; otherwise binding fails at run time.
        /// </summary>
        List<CalendarData> GetCalendarData(IEnumerable<object> applications)
        {
            var currentTime = DateTime.Now;
            var endDate = currentTime.AddMonths(6);
            var day = endDate.Day;
            var thisDateTime = new DateTime(endDate.Year, endDate.Month, day);
            // Subtracting the weekday number from the day of the month gives an offset to that
            // week's Monday. For Wednesday the 15th, 15 - 3 = 12, and the 1st plus 12 days is
            // Monday the 13th. A Sunday has weekday 0, so it gives the following Monday instead,
            // and a negative offset reaches back into the previous month.
            var nextMonday = day - (int) thisDateTime.DayOfWeek;
            var startMonday = new DateTime(thisDateTime.Year, thisDateTime.Month, 1);
            startMonday = startMonday.AddDays(nextMonday);
            var thisMonday = startMonday.Day;
            var thisMondayYear = startMonday.Year;
            var thisMondayMonth = startMonday.Month;
            // Applications that end before this date, 19 months before that Monday, are dropped
            // before the weekly loop.
            var minDate = startMonday.AddMonths(-19);

            // The switch covers all seven DayOfWeek values, so "none" is returned only for a value
            // outside that range.
            string GetNameOfWeek(DayOfWeek dayOfWeek)
            {
                switch (dayOfWeek)
                {
                    case DayOfWeek.Monday:
                        return "pon.";
                    case DayOfWeek.Tuesday:
                        return "wt.";
                    case DayOfWeek.Wednesday:
                        return "śr.";
                    case DayOfWeek.Thursday:
                        return "czw.";
                    case DayOfWeek.Friday:
                        return "pt.";
                    case DayOfWeek.Saturday:
                        return "sob.";
                    case DayOfWeek.Sunday:
                        return "niedź.";
                }

                return "none";
            }

            DateTime GetDate(int i)
            {
                // Because startMonday is the 1st plus thisMonday - 1 days, this equals startMonday
                // plus i - 7 days.
                return new DateTime(thisMondayYear, thisMondayMonth, 1).AddDays(thisMonday + i - 8);
            }

            // Requests whose date range (dates as yyyy-MM-dd) covers the given day.
            List<object> GetApplicationsOnDay(DateTime day, List<object> list)
            {
                // TryParse gives null for a date that does not parse, and comparisons with null
                // are false, so such applications never count for any day.
                return list.Where(a =>
                {
                    dynamic app = a;
                    return DateTimeExtensions.TryParse(app.StartDate, "yyyy-MM-dd") <= day
                        && DateTimeExtensions.TryParse(app.EndDate, "yyyy-MM-dd") >= day;
                }).ToList();
            }

            applications = applications.Where(a =>
            {
                dynamic app = a;
                return DateTimeExtensions.TryParse(app.EndDate, "yyyy-MM-dd") >= minDate;
            }).ToList();

            var data = new List<CalendarData>();
            var applicationList = applications.ToList();
            // Runs 53 weeks (from -52 to 0). Each week adds one CalendarData entry, even when all
            // of its days are skipped and its series is empty.
            for (short week = -52; week <= 0; week++)
            {
                var weekStartDay = thisMonday + week * 7;
                var month = GetDate(weekStartDay);
                var series = new List<CalendarSeries>();

                // Days are added from the seventh down to the first, and any day after the
                // six-month end date is skipped. Every day scans the whole application list.
                for (short i = 7; i > 0; i--)
                {
                    var innerDay = GetDate(weekStartDay - 1 + i);
                    if (innerDay > endDate)
                        continue;

                    var count = 0;
                    var tooltip = new List<string>();
                    var innerApplications = GetApplicationsOnDay(innerDay, applicationList);
                    foreach (var application in innerApplications)
                    {
                        dynamic app = application;
                        tooltip.Add(string.Format("{0} • {1}", app.OwnerName, app.DefinitionName));
                        count++;
                    }

                    var dateNum = innerDay.ToUnixTimestamp();
                    var dateDisplay = GetNameOfWeek(innerDay.DayOfWeek);
                    series.Add(new CalendarSeries(dateNum, dateDisplay, count, tooltip));
                }

                var weekData = new CalendarData()
                {
                    Name = month.ToUnixTimestamp(),
                    Series = series
                };
                data.Add(weekData);
            }

            return data;
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("groupByName")]
        public IActionResult DistinctApplicationNames()
        {
            // Admins see every structure user of the company and all of its definitions. Other
            // users are limited to the user ids of their own structure, and to definitions that
            // ValidateVisibility allows for their groups, roles and the required-conflict ERP ids.
            var hasAdminRole = CanApplicationAdminView();
            var companyId = GuidCompanyId;
            var user = _cache.FindUser(UserId);
            var structure = _repository.User.BuildUserStructure(companyId, user);
            var roles = structure.GetRoleIds();
            var groups = structure.GetGroupIds();

            List<string> ids = hasAdminRole
                ? _cache.GetStructureUsers(companyId).Select(c => c.Id).ToList()
                : structure.GetUserIds();
            
            // Any one of the three accept permissions is enough to set canAccept for the structure
            // filter.
            var canAccept = CanApplicationAccept() || CanApplicationAcceptForce() || CanApplicationAcceptForceAdmin();
            var erpIds = _repository.UserApplication.GetRequiredConflictErpIds(companyId);

            var definitions = _applicationCache.GetCache().GetByCompanyId(companyId).ToList();
            if (!hasAdminRole)
            {
                definitions = definitions
                    .ValidateVisibility(groups, roles, erpIds).ToList();
            }

            // The cached applications pass through the definition, removed-from-ERP permission and
            // structure filters before they are mapped to id and name pairs. The name comes from
            // the visible definitions, falling back to the application cache. Duplicate ids keep
            // their first entry, and the result is sorted by name.
            var result = _userApplicationCache.GetCache(applications => applications
                .GetByDefinitions(definitions, user.Id)
                .ApplyRemovedFromErpPermissions(CanApplicationRemovedFromErp())
                .GetByStructure(definitions, user.Id, ids, structure.UserRoles, canAccept)
                .Select(a => new ApplicationDistinctName(a.ApplicationId,
                    (definitions.FirstOrDefault(c => c.Id == a.ApplicationId) ?? _applicationCache.Find(a.ApplicationId))
                    .Name)).GroupBy(c => c.Id).Select(c => c.First()).OrderBy(c => c.Name).ToList());

            return Ok(result);
        }
    }
}
