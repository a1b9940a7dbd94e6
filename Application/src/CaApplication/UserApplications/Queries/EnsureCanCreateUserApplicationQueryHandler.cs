/*
 * For each user in the request, checks whether an application of the given kind can be created and
 * returns one response per checked date range. Handle first gathers per-user data: overlapping
 * existing requests from the user-application cache (skipped for overtime applications), the
 * childcare validation outcome as a message, and an available balance when the application draws
 * on a vacation balance or is overtime. Validate then turns each user's data into a response,
 * either once for the whole range or once per date of a periodic series. CalculateBalance returns
 * hours for timed one-day applications, an inclusive day count when schedule checks are omitted,
 * or a repository calculation that uses the user's daily norm from CalculateDailyNorm.
 */
using System.Data;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries
{
    public class EnsureCanCreateUserApplicationQueryHandler: MediatR.IRequestHandler<EnsureCanCreateUserApplicationQuery, List<MultiApplicationResponse>>
    {
        public EnsureCanCreateUserApplicationQueryHandler(ICurrentUserService currentUserService, ICacheService<Domain.Application, ApplicationBase> applicationCache, IAppDbContext context, IUserApplicationRepository userApplicationRepository, IRepositoryWrapper repository, ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache,
            ICalendarRepository calendarRepository)
        {
            _currentUserService = currentUserService;
            _applicationCache = applicationCache;
            _context = context;
            _userApplicationRepository = userApplicationRepository;
            _repository = repository;
            _userApplicationCache = userApplicationCache;
            _calendarRepository = calendarRepository;
        }

        public async Task<List<MultiApplicationResponse>> Handle(EnsureCanCreateUserApplicationQuery request,
            CancellationToken cancellationToken = new CancellationToken())
        {
            var parameters = request.Model;

            // Being periodic matters only if the application also allows periodic requests;
            // otherwise the plain start–end range is checked.
            var periodic = parameters.Period != null;
            var startDate = parameters.StartDate.ToDateTime();
            var endDate = parameters.EndDate.ToDateTime();
            var startTime = parameters.StartTime.ToTimeOnly();
            var endTime = parameters.EndTime.ToTimeOnly();
            var companyId = _currentUserService.GetCompanyIdOrThrow();

            var application = _applicationCache.Find(parameters.ApplicationId);

            var result = new List<MultiApplicationPartial>();

            var overTimeConfig = await _context.CompanyOvertimeConfigurations
                    .FirstOrDefaultAsync(configuration => configuration.CompanyId == companyId, cancellationToken);

            // With no configuration row for the company, all three entries are null and never
            // equal an id, so no application counts as overtime.
            var overtimeApplicationIds = new List<int?>
            {
                overTimeConfig?.DayCollectApplicationId,
                overTimeConfig?.HourCollectApplicationId,
                overTimeConfig?.HolidayHourCollectApplicationId
            };

            var applicationIsOvertime = overtimeApplicationIds.Contains(application.Id);

            foreach (var userId in parameters.UserIds)
            {
                var responseItem = new MultiApplicationPartial(userId);

                // Overtime applications are not checked for overlaps with the user's existing
                // requests.
                if (!applicationIsOvertime)
                {
                    responseItem.ConflictedDates = GetConflictDates(parameters.ApplicationId, userId);
                }

                // The childcare check reports failure by throwing. The message is kept per user,
                // so one failing user does not abort the batch; null means the user passed.
                try
                {
                    _userApplicationRepository.ApplicationOfChildcareValidationResult(parameters.ApplicationId, userId,
                        startDate);
                    responseItem.EnsureCanCreate = null;
                }
                catch (Exception e)
                {
                    responseItem.EnsureCanCreate = e.Message;
                }

                // A balance is computed only for applications tied to a vacation balance, directly
                // or through a parent, or for overtime collection; otherwise it stays unset and
                // Validate reports no shortage.
                if (application.VacationBalanceId != null || application.VacationBalanceParentId != null || applicationIsOvertime)
                {
                    responseItem.CalculateBalance = await CalculateBalance(userId,
                        parameters.StartDate,
                        parameters.EndDate,
                        parameters.ApplicationId,
                        parameters.StartTime,
                        parameters.EndTime);
                }

                result.Add(responseItem);
            }

            var responseList = new List<MultiApplicationResponse>();

            // Runs after every user's data is gathered, so the per-user lookups are not repeated
            // for each periodic date.
            foreach (var validationItem in result)
            {
                if (periodic && application.AllowPeriodicApplications)
                {
                    // The series is anchored at the requested start date, and its end is the last
                    // date it generates. Free days between those bounds are fetched before any
                    // date is skipped, and only when the application limits periodic requests to
                    // work days.
                    var periodicModel = parameters.Period.SetPeriodStart(startDate);
                    var periodicEndDate = periodicModel.GetPeriodicalDates().LastOrDefault().ToDateTime(TimeOnly.MinValue);
                    if (application.PeriodicApplicationOnlyInWorkDays)
                    {
                        var freeDays = await _calendarRepository.GetUserFreeDaysBetween(startDate, periodicEndDate, validationItem.UserId, companyId);
                        periodicModel.SkipDates(freeDays);
                    }

                    // Each remaining series date becomes its own single-day response that reuses
                    // the same per-user conflicts, childcare message and balance.
                    responseList.AddRange(periodicModel.GetPeriodicalDates().Select(periodicalDate
                        => Validate(periodicalDate.ToDateTime(TimeOnly.MinValue), periodicalDate.ToDateTime(TimeOnly.MinValue), validationItem, application, endTime, startTime)));

                    continue;
                }
                
                // Used for non-periodic requests and for periodic requests on applications that do
                // not allow them, covering the whole range in one response.
                responseList.Add(Validate(startDate, endDate, validationItem, application, endTime, startTime));
            }

            return responseList;
        }

        private static MultiApplicationResponse Validate(DateTime startDate, DateTime endDate,
            MultiApplicationPartial validationItem,
            ApplicationBase application, TimeOnly? endTime, TimeOnly? startTime)
        {
            // Ranges are compared at day granularity; times matter only in the extra filter for
            // time-required applications.
            var startDateMillis = startDate.Date.ToUnixTimestamp();
            var endDateMillis = endDate.Date.ToUnixTimestamp();
            
            var response = new MultiApplicationResponse(validationItem.UserId, validationItem.EnsureCanCreate);

            // Any existing request that overlaps the checked range, even in part, counts.
            var conflictedDatesList = validationItem.ConflictedDates
                .Where(conflict => conflict.StartDate <= endDateMillis && conflict.EndDate >= startDateMillis)
                .Where(conflict =>
                {
                    // For time-required applications, an overlapping day-only request always
                    // conflicts. A timed one conflicts only if it covers exactly the same days and
                    // its times intersect: 09:00–11:00 against 10:00–12:00 conflicts, but
                    // 09:00–10:00 against 10:00–12:00 does not. A null time makes the comparison
                    // false.
                    if (application.TimeRequired is true)
                    {
                        if (application.TimeRequired is true && conflict.HasTime is false)
                        {
                            return true;
                        }

                        if (application.TimeRequired is true &&
                            conflict.StartDate == startDateMillis &&
                            conflict.EndDate == endDateMillis &&
                            conflict.StartTime < endTime &&
                            conflict.EndTime > startTime)
                        {
                            return true;
                        }

                        return false;
                    }

                    // Applications without required times treat any day overlap as a conflict.
                    return true;
                });

            if (conflictedDatesList.Any())
            {
                response.ConflictedDays = true;
            }
            
            // Flags a shortage when a balance is known and is below the inclusive day count of the
            // range. For example, 1st–3rd needs 3, so a balance of 2.5 gives true; each periodic
            // date needs 1.
            response.CalculateBalance = validationItem.CalculateBalance.HasValue && validationItem.CalculateBalance.Value < (endDate - startDate).TotalDays + 1;
            response.StartDate = DateOnly.FromDateTime(startDate);
            response.EndDate = DateOnly.FromDateTime(endDate);
            return response;
        }

        /// <summary>
        /// Returns hours or days depending on the application's configuration. The first branch
        /// that matches wins, in the order timed one-day, omitted schedule check, and then the
        /// repository calculation.
        /// </summary>
        private async Task<double> CalculateBalance(string userId, UnixTimestamp startDate, UnixTimestamp endDate,
            int applicationId, string startTime = null, string endTime = null)
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();

            var applicationConfig = _applicationCache.GetCache()
                .Where(c => c.Id == applicationId)
                .Select(c => new
                {
                    c.CalculationType,
                    c.DailyWorkingTimeNormElementId,
                    c.DailyWorkingTimeNormParentId,
                    c.OmitScheduleCheckForCountedInDays,
                    c.DateType,
                    c.TimeRequired
                })
                .FirstOrDefault();
            
            // An application id missing from the cache fails with NoNullAllowedException rather
            // than returning a zero balance.
            if (applicationConfig == null)
            {
                throw new NoNullAllowedException(nameof(applicationConfig));
            }
            
            // Timed one-day applications yield the hours between the two times, so 08:00–12:30
            // gives 4.5. If the start is later than the end, the span becomes zero.
            if (applicationConfig.DateType == ApplicationDateType.OneDay && applicationConfig.TimeRequired)
            {
                if (string.IsNullOrWhiteSpace(startTime))
                {
                    throw new NoNullAllowedException(nameof(startTime));
                }

                if (string.IsNullOrWhiteSpace(endTime))
                {
                    throw new NoNullAllowedException(nameof(startTime));
                }

                var started = startTime.ToTimeSpan();
                var ended = endTime.ToTimeSpan();
                if (started > ended)
                {
                    started = ended;
                }

                var span = ended - started;
                return span.TotalHours;
            }
            
            // Counts calendar days inclusively without consulting the schedule, so a 1st–3rd range
            // gives 3.
            if (applicationConfig.OmitScheduleCheckForCountedInDays && !applicationConfig.TimeRequired)
            {
                var startDateFromUnixTimestamp = startDate.ToDateTime();
                var endDateFromUnixTimestamp = endDate.ToDateTime();
                
                var omitBalance = (endDateFromUnixTimestamp - startDateFromUnixTimestamp).Days +1;
                return omitBalance;
            }
            
            // The repository falls back to a norm of 8 when no norm element is configured or no
            // usable value is found.
            double? userNorm = null;
            if (applicationConfig.DailyWorkingTimeNormElementId.HasValue)
            {
                // The norm is looked up as of today, not as of the requested dates.
                var hrComponentUser = DateTime.Today;
                userNorm = await CalculateDailyNorm(hrComponentUser, userId,
                    applicationConfig.DailyWorkingTimeNormElementId.Value, applicationConfig.DailyWorkingTimeNormParentId, companyId);
            }

            var balance = await _repository.User.CalculateBalance(userId, companyId,
                applicationConfig.CalculationType,
                startDate.ToDateTime(),
                endDate.ToDateTime(), userNorm ?? 8);

            return balance;
        }

        /// <summary>
        /// Returns the user's existing, non-rejected requests that may clash with the given
        /// application definition. The result is empty when that definition is not among the
        /// company's applications that have an HR event definition or a work-time conflict flag.
        /// </summary>
        private List<ApplicationConflictItem> GetConflictDates(int definitionId, string userId)
        {
            var applications = _applicationCache.GetCache().GetByCompanyId(_currentUserService.GetCompanyIdOrThrow()).ToList();
            // A missing HR event definition maps to -1 so the comparisons below still have a
            // value.
            var application = applications
                .Where(FilterConflictedApplications)
                .Select(a => new
                {
                    a.Id,
                    a.HrEventDefinitionId,
                    EventDefinitionId = a.HrEventDefinition?.ErpId ?? -1,
                    a.WorkTimeConflict
                })
                .FirstOrDefault(a => a.Id == definitionId);
            
            if (application == null)
            {
                return new List<ApplicationConflictItem>();
            }

            // Candidates are applications flagged for work-time conflict, or those whose event id
            // matches the requested one or lists it among their conflicts.
            applications = applications.Where(a => a.WorkTimeConflict || (a.HrEventDefinitionId.HasValue &&
                                                                          (a.HrEventDefinition.ErpId ==
                                                                           application.EventDefinitionId ||
                                                                           a.HrEventDefinition.Conflicts.Any(c =>
                                                                               c.Value ==
                                                                               application.EventDefinitionId))))
                .ToList();

            // Dates are reduced to day timestamps, and times are kept only when present, so
            // Validate can compare both levels.
            var list = _userApplicationCache.GetCache()
                .GetByDefinitions(applications)
                .RemoveRejected()
                .Where(a => a.OwnerId == userId)
                .Select(a =>
                    new ApplicationConflictItem
                    {
                        Name = a.DefinitionName, 
                        ApplicationId = a.ApplicationId,
                        StartDate = a.StartDate.Date.ToUnixTimestamp(),
                        EndDate = a.EndDate.Date.ToUnixTimestamp(),
                        HasTime = a.HasTime(),
                        StartTime = a.StartTime.HasValue ? TimeOnly.FromDateTime(a.StartTime.Value) : null,
                        EndTime = a.EndTime.HasValue ? TimeOnly.FromDateTime(a.EndTime.Value) : null
                    })
                .ToList();
           
            return list;

            bool FilterConflictedApplications(ApplicationBase a)
            {
                return a.HrEventDefinitionId.HasValue || a.WorkTimeConflict;
            }
        }

        /// <summary>
        /// Picks a value valid on the given date. That is either an open-ended row starting on or
        /// before it (or with no start), or a row whose end is on or after it and whose start is on
        /// or before it or missing. The first match is parsed as a double; missing, blank or
        /// unparsable values give null.
        /// </summary>
        private async Task<double?> CalculateDailyNorm(DateTime dateTime, string userId, int elementId, int? parentId,
            Guid companyId)
        {
            var values = await _context.HrComponentUserValue
                .Where(c => c.HrComponentUser.ApplicationUserId == userId &&
                            c.HrComponentUser.HrComponentModelId == elementId &&
                            c.ParentId == parentId &&
                            c.HrComponentUser.HrComponentModel.CompanyId == companyId)
                .Select(c => new
                {
                    c.StartDate,
                    c.EndDate,
                    c.Value
                })
                .Where(value => (value.EndDate == null &&
                                 ((value.StartDate.HasValue && value.StartDate <= dateTime) || !value.StartDate.HasValue))
                                || ((value.StartDate <= dateTime || !value.StartDate.HasValue) &&
                                    value.EndDate >= dateTime)).FirstOrDefaultAsync();

            double? result = null;

            if (values != null && !string.IsNullOrWhiteSpace(values.Value) && values.Value.TryGetDouble(out var outValue))
            {
                result = outValue;
            }

            return result;
        }

        private readonly ICurrentUserService _currentUserService;
        private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
        private readonly IAppDbContext _context;
        private readonly IUserApplicationRepository _userApplicationRepository;
        private readonly IRepositoryWrapper _repository;
        private readonly ICacheService<Domain.UserApplication, UserApplicationCacheModel> _userApplicationCache;
        private readonly ICalendarRepository _calendarRepository;
    }
}
