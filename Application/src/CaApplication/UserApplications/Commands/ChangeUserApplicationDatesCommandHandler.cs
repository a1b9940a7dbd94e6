/*
 * Changes the start and end dates, and optionally the times, of a user application belonging to
 * the caller's company. It rejects the change when the application type or the instance disallows
 * it, or when the new range is inverted or conflicts with other applications. It records each date
 * or time change as an acceptance history note and saves. When overtime records are linked, they
 * are deleted and every affected day is recalculated. The application cache is refreshed after
 * each save.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using System.Net;

namespace Application.CaApplication.UserApplications.Commands
{
    public sealed class ChangeUserApplicationDatesCommandHandler
        : ICommandHandler<ChangeUserApplicationDatesCommand>
    {
        private ICurrentUserService _currentUserService;
        private IAppDbContext _context;
        private ICacheService<Domain.Application, ApplicationBase> _applicationCache;
        private ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
        private IUserApplicationRepository _userApplicationRepository;
        private IOvertimeManager _overtimeManager;
        public ChangeUserApplicationDatesCommandHandler(
            ICurrentUserService currentUserService, IAppDbContext context,
            ICacheService<Domain.Application, ApplicationBase> applicationCache,
            ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
            IUserApplicationRepository userApplicationRepository, IOvertimeManager overtimeManager)
        {
            _currentUserService = currentUserService;
            _context = context;
            _applicationCache = applicationCache;
            _userApplicationCache = userApplicationCache;
            _userApplicationRepository = userApplicationRepository;
            _overtimeManager = overtimeManager;
        }
        public async Task<Result> Handle(ChangeUserApplicationDatesCommand request, CancellationToken cancellationToken)
        {
            Guid companyId;
            string userId;
            _currentUserService.GetCompanyAndUserIdOrThrow().Deconstruct(out companyId, out userId);
            // The query filters by the caller's company, so an application owned by another
            // company is reported as not found. Overtimes load with their Source and Destination
            // so their dates can be read later.
            UserApplication application = await _context.UserApplications.AsSplitQuery()
                .Include(c => c.Overtimes).ThenInclude(c => c.Source)
                .Include(c => c.Overtimes).ThenInclude(c => c.Destination)
                .FirstOrDefaultAsync(c => c.Id == request.ApplicationId && c.CompanyId == companyId, cancellationToken);
            if (application == null) return Result.Failure("Application not found", HttpStatusCode.NotFound);
            ApplicationBase applicationBase = _applicationCache.Find<int>(application.ApplicationId);
            // Both the application type from the cache and this instance must allow date changes.
            if (!applicationBase.AllowChangeDates || !application.AllowChangeDates()) return Result.Failure("Forbidden", HttpStatusCode.Forbidden)
                ;
            // Equal start and end dates pass; only an end before the start is rejected.
            if (request.EndDate < request.StartDate) return Result.Failure("Invalid date range", HttpStatusCode.BadRequest)
                ;
            // The original start is kept so that its day is recalculated after the entity is
            // overwritten.
            DateTime startDate = application.StartDate;
            DateTime newStartDate = request.StartDate.ToDateTime();
            DateTime newEndDate = request.EndDate.ToDateTime();
            if (application.ErpStatus == ErpStatus.OczekiwanieNaUsuniecie) application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
            if (application.StartDate != newStartDate || application.EndDate != newEndDate)
            {
                // The note is built before the assignment below, so its left side shows the old
                // dates.
                application.Acceptances.Add(new AcceptanceHistory { Note = $"Zmiana dat {application.StartDate:yyyy-MM-dd}-{application.EndDate:yyyy-MM-dd} -> {newStartDate:yyyy-MM-dd}-{newEndDate:yyyy-MM-dd}", UserId = userId });
            }
            application.StartDate = newStartDate;
            application.EndDate = newEndDate;
            // The times are read before SetTime so the comparison after the conflict check can
            // detect a changed time.
            DateTime? oldStartTime = application.GetStartTime();
            DateTime? oldEndTime = application.GetEndTime();
            application.SetTime(request.TimeStart, request.TimeEnd);
            // Times are passed to the conflict check only when the application has them; otherwise
            // only whole dates are compared. A conflict returns before any SaveChangesAsync in
            // this method.
            if (_userApplicationRepository.ValidateApplicationDateChangeConflict(applicationBase.Id, application.Id, application.OwnerId, companyId, newStartDate, newEndDate, application.HasTime() ? application.GetStartTime() : null, application.HasTime() ? application.GetEndTime() : null, out string errorMessage).Failed)
                return Result.Failure(errorMessage, HttpStatusCode.BadRequest);
            if (application.GetStartTime() != oldStartTime || application.GetEndTime() != oldEndTime)
            {
                application.Acceptances.Add(new AcceptanceHistory { Note = $"Zmiana godzin {oldStartTime.ToShortTime()}-{oldEndTime.ToShortTime()} ->" + $" {application.GetStartTime().ToShortTime()}-{application.GetEndTime().ToShortTime()}", UserId = userId });
            }
            await _context.SaveChangesAsync(cancellationToken);
            // The cached copy of this application is reloaded from the database after the save.
            await _userApplicationCache.LoadByCondition(c => c.Id == request.ApplicationId, _context, true,
                default);
            if (application.Overtimes.Count > 0)
            {
                // For example, old start on the 3rd, new start on the 5th and one overtime from
                // the 3rd to the 10th give the days 5, 3 and 10 once Distinct removes the repeat.
                List<DateTime> datesToCalculate = [application.StartDate, startDate];
                foreach (OvertimeCollect overtime in application.Overtimes)
                {
                    datesToCalculate.Add(overtime.Source.Date);
                    datesToCalculate.Add(overtime.Destination.Date);
                }
                datesToCalculate = datesToCalculate.Distinct().ToList();
                // Linked overtimes are deleted and saved before recalculation, then the
                // application cache is reloaded without them.
                _context.RemoveRange(application.Overtimes);
                await _context.SaveChangesAsync(cancellationToken);
                await _userApplicationCache.LoadByCondition(c => c.Id == request.ApplicationId, _context, true,
                default);
                // The owner's overtime cache is reloaded for every month that holds an affected
                // day, matched by that month's first day.
                await _overtimeManager.GetCache().LoadByCondition(c => c.UserId == application.OwnerId && datesToCalculate.Select(d => d.Date.GetFirstDayOfMonth()).Contains(c.Date), _context, true, default);
                // Days are recalculated in date order rather than in the order they were
                // collected.
                foreach (var date in datesToCalculate.OrderBy(c => c.Date))
                    await _overtimeManager.CalculateDay(date, application.OwnerId, companyId);
                // The application cache is loaded again after recalculation.
                await _userApplicationCache.LoadByCondition(c => c.Id == request.ApplicationId, _context, true,
                default);
            }
            return Result.Success();
        }
    }
}
