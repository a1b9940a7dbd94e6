// Left out of the build: members of the first commit's CalendarController.6.cs (now CalendarController.Rcp.cs) written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.


namespace Presentation.Controllers
{
public partial class CalendarController
{


        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = "55")]
        [HttpGet("widget/application-balance/{userId}")]
        public async Task<IActionResult> GetApplicationBalance(string userId)
        {
            // Opens a unit-of-work transaction over the user-application cache. Its Entries must
            // be handed back to CloseTransactionAsync before the action returns.
            var result = await _unitOfWork.BeginTransactionAsync(CacheType.UserApplication);
            // For each application type, the newest five submissions are kept and then put back in
            // ascending order. For example, a type with seven submissions on days 1 to 7 yields
            // days 3, 4, 5, 6 and 7, oldest first.
            var applicationBalanceElements = _userApplicationRepository
                .GetUserApplications(userId, GuidCompanyId)
                .GroupBy(c => c.ApplicationType)
                .SelectMany(g =>
                    g.OrderByDescending(c => c.SubmissionDate).Take(5).OrderBy(c => c.SubmissionDate),
                    (application, userApplication) => new UserApplicationBalanceResource
                    {
                        Id = userApplication.Id,
                        CreateDate = userApplication.SubmissionDate,
                        ApplicationName = application.ApplicationName,
                        ApplicationType = application.ApplicationType,
                        Status = userApplication.Status,
                        ErpStatus = userApplication.ErpStatus
                    });

            // The transaction is closed with false before the query is materialized by ToList on
            // the next line.
            await _unitOfWork.CloseTransactionAsync(result.Entries, false);
            return Ok(applicationBalanceElements.ToList());
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = "29")]
        [HttpGet("rcp/card")]
        public async Task<IActionResult> GetRcpCard()
        {
            // Only the work-time cache is opened, because the card reads work-time entries alone.
            var result = await _unitOfWork.BeginTransactionAsync(CacheType.WorkTime);

            // The window runs from the current moment to the midnight that starts the next day.
            // For example, a call at 14:30 covers 14:30 up to 00:00. Only the caller's entries are
            // requested, with the Mrcp flag set.
            var filteredWorkTimesBeforeMerge = _workTimeRepository.GetFilteredWorkTime(new FilterParams
            {
                Start = DateTime.Now,
                End = DateTime.Now.AddDays(1).Date,
                UserId = new List<string> { UserId },
                Mrcp = true
            });
            // Half-open entries (missing entrance or exit) are folded into complete entries of the
            // same type before the card is built.
            var filteredWorkTimesNotMerged = EmptyRcpMerge(filteredWorkTimesBeforeMerge, UserId);

            // Only Work and Business entries survive, and only when the caller's cached user may
            // access calendar work time in the entry's company. Entries whose Id is zero or
            // negative are marked IsFake for the client.
            var rcpCardResources = filteredWorkTimesNotMerged
                //zabezpieczenie na fejkowy zostawiony w filtrze
                .Where(c => c.TimeType.IsOneOf(WorkTimeType.Work, WorkTimeType.Business) && _cache.Find(UserId).CanCalendarWorkTimeAccess(c.CompanyId))
                .Select(c => new RcpCardResource
                {
                    Id = c.Id,
                    Start = c.Entrance,
                    End = c.Exit,
                    IsFake = c.Id <= 0
                })
                .ToList();
            await _unitOfWork.CloseTransactionAsync(result.Entries, false);
            return Ok(rcpCardResources);
        }


        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [HttpGet("workTime")]
        [Authorize(Policy = "24")]
        public async Task<IActionResult> GetWorkTimeFormDetails([FromQuery] WorkTimeFormParam param)
        {
            // Both the user and work-time caches are opened, because the action reads a cached
            // user and, when editing, a cached work-time entry.
            var result = await _unitOfWork.BeginTransactionAsync(CacheType.User, CacheType.WorkTime);
            var hasAdminView = HasAdminView();
            var companyId = GuidCompanyId;
            // The target employee is the owner of the edited entry, else the requested employee
            // when the caller may act for others, else the caller.
            var userId = GetAvailableUserIdForWorkTime(param);
            var toleranceInMinutes = CompanyHelpers.ToleranceInSeconds(companyId) / 60;
            var user = _cache.Find(userId);
            // Admin view skips the check. Every other caller needs the target user's CanRcp flag,
            // or gets 400.
            if (!hasAdminView && !user.UserConfiguration.CanRcp)
            {
                return BadRequest();
            }

            var timezone = PolandTimezone;

            var entranceType = DefaultEntranceType(userId, toleranceInMinutes, timezone);
            // With no WorkTimeId the form is for a new entry and only defaults are returned.
            // maxDateTime is a far-future cap under admin view and the current moment otherwise,
            // so others cannot enter future times.
            if (param.WorkTimeId == null)
            {
                await _unitOfWork.CloseTransactionAsync(result.Entries);
                return Ok(new
                {
                    userId,
                    toleranceInMinutes,
                    entranceType,
                    maxDateTime = hasAdminView ? new DateTime(9999, 12, 30, 12, 59, 59) : DateTime.Now
                });
            }

            // First throws when the id is not in the work-time cache.
            var workTime = _cacheManager.WorkTimeCache.GetCache().First(c => c.Id == param.WorkTimeId);
            // The earliest allowed date comes from the employee-assigned calendar day for the
            // entry's start date. SingleOrDefault throws if that query returns more than one day.
            var entranceDay = (await Mediator.Send(new GetEmployeeCalendarDaysAssignedQuery(workTime.UserId, workTime.CompanyId, workTime.StartDate),
                default)).SingleOrDefault();

            // With no employee-assigned day, the general assigned calendar day is tried. If that
            // is also null, minDateTime falls back to the entry's start date at midnight.
            if (entranceDay == null)
            {
                entranceDay = await Mediator.Send(new GetCalendarDayAssignedQuery(workTime.UserId, workTime.CompanyId, workTime.StartDate),
                    default);
            }

            await _unitOfWork.CloseTransactionAsync(result.Entries);
            return Ok(new
            {
                userId,
                toleranceInMinutes,
                entranceType,
                maxDateTime = hasAdminView ? new DateTime(9999, 12, 30, 12, 59, 59) : DateTime.Now,
                entrance = workTime.StartDate,
                exit = workTime.EndDate,
                businessExit = workTime.TimeType == WorkTimeType.Business,
                workTimeId = workTime.Id,
                workTimeType = entranceType,
                minDateTime = entranceDay?.Day ?? workTime.StartDate.Date
            });

        }


        [HttpGet("entranceType")]
        public async Task<IActionResult> GetDefaultEntranceType()
        {
            // Opens the user, company and work-time caches. The user is then looked up through the
            // first ApplicationUser collection the transaction returns.
            var result = await _unitOfWork.BeginTransactionAsync(CacheType.User, CacheType.Company, CacheType.WorkTime);
            var hasAdminView = HasAdminView();
            var companyId = GuidCompanyId;
            var toleranceInMinutes = CompanyHelpers.ToleranceInSeconds(companyId) / 60;
            // This starting value is always overwritten by DefaultEntranceType before it is
            // returned.
            var entranceType = WorkTimeType.Work;
            var userId = UserId;
            var timezone = PolandTimezone;
            var user = _cache.Find(userId, result.SelectFirstCollection<ApplicationUser>());


            // Same CanRcp rule as the form action: admin view bypasses it. Here the transaction is
            // closed before the 400 is returned.
            if (!hasAdminView && !user.UserConfiguration.CanRcp)
            {
                await _unitOfWork.CloseTransactionAsync(result.Entries);
                return BadRequest();
            }

            entranceType = DefaultEntranceType(userId, toleranceInMinutes, timezone);
            await _unitOfWork.CloseTransactionAsync(result.Entries);
            return Ok(new
            {
                workTimeType = entranceType
            });
        }

}
}
