/*
 * Validates and builds user applications using in-memory caches of application definitions and
 * existing user applications. The validators check whether a deputy is absent, whether the dates
 * collide with work time through the conflict manager, and whether a childcare statement has been
 * filed. Create starts a UserApplication at status Nowy and fills its acceptance queue from the
 * definition. It then routes the application to the owner's manager, to a role, or straight to
 * Zaakceptowany, adding email activities, acceptance history and an accepted domain event as the
 * route requires. The Any overloads, the ShowBadge filters and the ERP status helpers answer
 * lookups and mark status changes over the same cached data.
 */
using Application.Abstractions;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Repositories
{
    internal sealed partial class UserApplicationRepository : IUserApplicationRepository
    {
        /// <summary>
        /// Walidacja zastępstwa: zwraca błąd, gdy wskazany zastępca ma w okresie wniosku
        /// wniosek kolidujący z czasem pracy (całodniowy lub nakładający się godzinowo).
        /// </summary>
        private Domain.Common.Result DeputyAbsentValidationResult(int definitionId, string deputyId, Guid companyId, DateTime dateStart, DateTime dateEnd, DateTime? timeStart, DateTime? timeEnd)
        {
            // Without a deputy there is nobody whose absence could matter.
            if (string.IsNullOrWhiteSpace(deputyId))
                return Domain.Common.Result.Success();

            var currentDefinition = _applicationCache.Find(definitionId);

            // Definitions flagged DeputyIgnoreAbsenceValidation accept any deputy, so the caches
            // below are not read.
            if (currentDefinition.DeputyIgnoreAbsenceValidation)
                return Domain.Common.Result.Success();

            // Only definitions of the same company that have WorkTimeConflict set count as an
            // absence of the deputy.
            var absentDefinitionIds = _applicationCache
                .GetCache()
                .Where(c => c.Category.CompanyId == companyId)
                .Where(c => c.WorkTimeConflict)
                .Select(c => c.Id)
                .ToList();

            // The deputy's applications of those definitions that GetBetweenDates keeps for the
            // requested range, with rejected ones dropped, are the absence candidates.
            var deputyApplications = _userApplicationCache.GetCache()
                .Where(c => c.OwnerId == deputyId)
                .Where(c => absentDefinitionIds.Contains(c.ApplicationId))
                .GetBetweenDates<UserApplicationCacheModel>(dateStart, dateEnd)
                .RemoveRejected()
                .ToList();

            if (deputyApplications.Count == 0)
                return Domain.Common.Result.Success();

            var hasCoverage = false;

            // When the request has both times, an all-day deputy application always counts as
            // coverage. A timed one counts only when TimeBetweenNoEquals reports an overlap with
            // the requested hours.
            if (timeStart.HasValue && timeEnd.HasValue)
            {
                foreach (var deputyApplication in deputyApplications)
                {
                    if (!deputyApplication.HasTime())
                    {
                        hasCoverage = true;
                        continue;
                    }

                    var overlaps = deputyApplication.TimeBetweenNoEquals(new DatesCompareModel(timeStart.Value, timeEnd.Value));
                    if (overlaps is true)
                        hasCoverage = true;
                }
            }
            else
            {
                // A request without both times is treated as all-day, so any remaining deputy
                // application in the range blocks it.
                hasCoverage = true;
            }

            if (!hasCoverage)
                return Domain.Common.Result.Success();

            return Domain.Common.Result.Failure(["Wskazany zastępca jest nieobecny we wskazanym okresie"]);
        }

        private Domain.Common.Result ConflictValidationResult(int definitionId, string userId, Guid companyId, DateTime dateStart, DateTime dateEnd, DateTime? timeStart, DateTime? timeEnd)
        {
            // Only the four flags are projected. First throws when definitionId is not in the
            // cache.
            var definition = _applicationCache.GetCache().Select(c => new
            {
                Id = c.Id,
                WorkTimeConflict = c.WorkTimeConflict,
                DecreaseTimeBalance = c.DecreaseTimeBalance,
                DontIncludeOvertime = c.DontIncludeOvertime
            }).First(c => c.Id == definitionId);

            // Wniosek nie koliduje z czasem pracy, pomniejsza saldo lub nie wlicza
            // nadgodzin (DontIncludeOvertime) – kolizja nie ma znaczenia.
            if (ShouldSkipConflictValidation(
                definition.WorkTimeConflict,
                definition.DecreaseTimeBalance,
                definition.DontIncludeOvertime))
                return Domain.Common.Result.Success();

            // No EventId is set here, unlike the date-change variant, so the conflict manager does
            // not receive an existing application id.
            var conflict = new CalendarEventConflictModel
            {
                Type = ValidatorType.ApplicationOnWorkingDay,
                UserId = userId,
                EventStart = dateStart,
                EventEnd = dateEnd,
                StartTime = timeStart,
                EndTime = timeEnd
            };

            var validator = _conflictManager.CanCreateEvent(companyId, conflict);

            // A false result from CanCreateEvent becomes a failure with a fixed message, and any
            // detail from the manager is not kept.
            if (!validator)
                return Domain.Common.Result.Failure(["There is an application within the given period that can not occur at the same time"]);

            return Domain.Common.Result.Success();
        }

        /// <summary>
        /// Walidacja kolizji przy zmianie dat istniejącego wniosku. Identyfikator wniosku
        /// przekazywany jest do <c>CalendarEventConflictModel.EventId</c>.
        /// </summary>
        public Domain.Common.Result ValidateApplicationDateChangeConflict(
            int definitionId,
            int applicationId,
            string userId,
            Guid companyId,
            DateTime dateStart,
            DateTime dateEnd,
            DateTime? timeStart,
            DateTime? timeEnd,
            out string? message)
        {
            // Assigned first so the out parameter stays null when the check is skipped.
            message = null;

            var definition = _applicationCache.GetCache().Select(c => new
            {
                Id = c.Id,
                WorkTimeConflict = c.WorkTimeConflict,
                DecreaseTimeBalance = c.DecreaseTimeBalance,
                DontIncludeOvertime = c.DontIncludeOvertime
            }).First(c => c.Id == definitionId);

            // Wniosek nie koliduje z czasem pracy, pomniejsza saldo lub nie wlicza
            // nadgodzin (DontIncludeOvertime) – kolizja nie ma znaczenia.
            if (ShouldSkipConflictValidation(
                definition.WorkTimeConflict,
                definition.DecreaseTimeBalance,
                definition.DontIncludeOvertime))
                return Domain.Common.Result.Success();

            var conflict = new CalendarEventConflictModel
            {
                Type = ValidatorType.ApplicationOnWorkingDay,
                UserId = userId,
                EventId = applicationId,
                EventStart = dateStart,
                EventEnd = dateEnd,
                StartTime = timeStart,
                EndTime = timeEnd
            };

            // This overload returns the conflict manager's own message. It is passed on when not
            // blank and otherwise replaced by the generic text.
            var validator = _conflictManager.CanCreateEvent(companyId, conflict, out message);

            if (!validator)
                return Domain.Common.Result.Failure([string.IsNullOrWhiteSpace(message) ? "There is an application within the given period that can not occur at the same time" : message]);

            return Domain.Common.Result.Success();
        }

        /// <summary>
        /// Validation runs only when WorkTimeConflict is true and both DecreaseTimeBalance and
        /// DontIncludeOvertime are false. For example, true/false/false validates, while
        /// true/true/false skips because the balance flag is set.
        /// </summary>
        private static bool ShouldSkipConflictValidation(bool workTimeConflict, bool decreaseTimeBalance, bool dontIncludeOvertime)
            => dontIncludeOvertime || !workTimeConflict || decreaseTimeBalance;

        public Domain.Common.Result ApplicationOfChildcareValidationResult(int definitionId, string userId, DateTime date)
        {
            // The statement definition is found by exact Name equality. If no cached definition
            // has this name, the lookup below finds nothing and the check passes.
            var applicationToCheck = "Oświadczenie dotyczące urlopu z tytułu opieki nad dzieckiem";

            var definition = _applicationCache.Find(definitionId);

            // Only definitions with ValidateApplicationOfChildcare set require the statement.
            if (!definition.ValidateApplicationOfChildcare)
                return Domain.Common.Result.Success();

            var definitionToValidate = _applicationCache.GetCache().FirstOrDefault(a => a.Name == applicationToCheck);

            if (definitionToValidate == null)
                return Domain.Common.Result.Success();

            // The balance stays 0 when the definition has no VacationBalanceId or the element is
            // not a double, and that leads to the statement requirement.
            var balance = 0d;

            if (definition.VacationBalanceId != null)
            {
                // Reads the owner's balance element for the definition's company at the given
                // date. The two extra outputs are discarded.
                var element = _cache.Find(userId).GetElementValue(definition.Category.CompanyId, date, definition.VacationBalanceId, definition.VacationBalanceParentId, out _, out _);

                if (element.TryGetDouble(out var balanceValue))
                    balance = balanceValue;
            }

            // Any positive balance is enough. A balance of 0 or below falls through to the
            // statement check.
            if (balance > 0)
                return Domain.Common.Result.Success();

            var currentYear = date.Year;

            // Any application of the statement definition by this user whose StartDate falls in
            // the same calendar year as date counts, whatever its status.
            var hasFalseApplication = _userApplicationCache.GetCache()
                .Any(a => a.OwnerId == userId && a.ApplicationId == definitionToValidate.Id && a.StartDate.Year == currentYear);

            if (!hasFalseApplication)
                return Domain.Common.Result.Failure(["Aby uzyskać prawo do bilansu tego rodzaju wniosku, skorzystaj z przycisku wydruku, wypełnij papierowe oświadczenie, a następnie złóż je w dziale Kadr."]);

            return Domain.Common.Result.Success();
        }

        /// <summary>
        /// Create an application
        /// </summary>
        /// <param name="validateDuplicates">When true, refuse to create a record if an identical one (same owner/company/definition/dates/times, different Id) already exists in the DB. Set to false when creating multi-instance records (e.g. split per-date work-times, repeating applications) where identical values across instances are legitimate.</param>
        public async Task<Domain.UserApplication> Create(Guid companyId, string ownerId, int definitionId, DateTime startDate, DateTime endDate, DateTime? startTime = null, DateTime? endTime = null, int sourceId = 0, bool validateDuplicates = true)
        {
            // First throws when the definition is not cached.
            var definition = _applicationCache.GetCache().First(c => c.Id == definitionId);

            // Godzina zakończenia nie późniejsza niż godzina rozpoczęcia oznacza
            // przejście przez północ – koniec przesuwany jest na następny dzień.
            if (startTime.HasValue && endTime.HasValue && endTime <= startTime)
                endTime = endTime.Value.AddDays(1);

            // The owner's Id and DisplayName are copied from the user cache entry.
            var owner = _cache.Find(ownerId);

            // Dates are cut to midnight, and the balance settings are copied from the definition
            // at creation time.
            var application = new Domain.UserApplication()
            {
                OwnerId = owner.Id,
                Status = ApplicationStatus.Nowy,
                ApplicationId = definitionId,
                StartTime = startTime,
                EndTime = endTime,
                DisplayName = owner.DisplayName,
                StartDate = startDate.Date,
                EndDate = endDate.Date,
                CompanyId = companyId,
                DecreaseTimeBalance = definition.DecreaseTimeBalance,
                DecreaseTimeBalanceLimit = definition.DecreaseTimeBalanceLimit
            };

            // The duplicate check uses the truncated dates and the end time after the midnight
            // shift. For example, a 22:00–06:00 request stores 06:00 on the next day and matches
            // an earlier identical request. sourceId excludes the record being replaced. A match
            // returns null instead of an entity.
            if (validateDuplicates && await _context.UserApplications.AnyAsync(c =>
                c.OwnerId == owner.Id &&
                c.CompanyId == companyId &&
                c.ApplicationId == definitionId &&
                c.StartDate == startDate.Date &&
                c.EndDate == endDate.Date &&
                c.StartTime == startTime &&
                c.EndTime == endTime &&
                c.Id != sourceId))
                return null;

            // GetWorkTime returning null gives TimeTotalHours of 0.
            application.TimeTotalHours = application.GetWorkTime()?.TotalHours ?? 0;

            // Called before the acceptance queue is set.
            SetGroup(application, owner);

            // GetAcceptanceType returns the step whose Type and Done fields the routing below
            // reads and changes.
            application.SetAcceptanceQueue(definition);
            var acceptanceType = application.AcceptanceQueue.GetAcceptanceType();

            // An owner who submits their own application does not accept it as their own superior,
            // so the Structure step is marked Done. With more steps, routing moves to another
            // step. With only one step, the type becomes None, which auto-accepts below.
            if (acceptanceType.Type == Domain.ApplicationAcceptanceType.Structure && _currentUserService.UserId == owner.Id)
            {
                if (application.AcceptanceQueue.Count > 1)
                {
                    acceptanceType.Done = true;
                    // Picks the first queue entry that is not the finished step, in queue order,
                    // without checking its Done flag. For example, a queue of Structure then Role
                    // self-submitted by the owner continues with Role.
                    acceptanceType = application.AcceptanceQueue.First(x => x != acceptanceType);
                }
                else
                {
                    acceptanceType.Done = true;
                    acceptanceType.Type = Domain.ApplicationAcceptanceType.None;
                }
            }

            // Structure routing assigns the owner's manager for the company and clears any role.
            // With UseEmailService, it queues one email for the owner and one for the manager.
            if (acceptanceType.Type == Domain.ApplicationAcceptanceType.Structure)
            {
                application.AcceptanceUserId = GetUserManager(owner.Id, companyId);
                application.AcceptanceRoleId = null;

                if (definition.UseEmailService)
                {
                    application.Emails.Add(new Domain.ApplicationEmailActivity()
                    {
                        Type = ApplicationEmailActivityType.OwnerNew,
                        CreatedDate = DateTime.Now,
                        UserId = owner.Id
                    });

                    application.Emails.Add(new Domain.ApplicationEmailActivity()
                    {
                        Type = ApplicationEmailActivityType.AcceptanceUser,
                        CreatedDate = DateTime.Now,
                        UserId = application.AcceptanceUserId
                    });
                }
            }
            else if (acceptanceType.Type == Domain.ApplicationAcceptanceType.Role)
            {
                // The first role on the definition's role path that belongs to this company is
                // used. If none matches, no acceptor is set and the status stays Nowy.
                var role = definition.GetAcceptanceRolePath().FirstOrDefault(c => c.Role.CompanyId == companyId);

                if (role != null)
                {
                    application.AcceptanceRoleId = role.RoleId;
                    application.AcceptanceUserId = null;

                    if (definition.UseEmailService)
                    {
                        application.Emails.Add(new Domain.ApplicationEmailActivity()
                        {
                            Type = ApplicationEmailActivityType.OwnerNew,
                            CreatedDate = DateTime.Now,
                            UserId = owner.Id
                        });
                    }
                }
            }
            else if (acceptanceType.Type == Domain.ApplicationAcceptanceType.None)
            {
                // No acceptance step means immediate acceptance. ErpStatus is set to
                // OczekiwanieNaWysylke only when the definition has an HR event definition.
                application.Status = ApplicationStatus.Zaakceptowany;

                if (definition.HrEventDefinitionId.HasValue)
                    application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;

                // The owner is recorded as the acceptor so the acceptance history is not empty.
                application.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory()
                {
                    DateTime = DateTime.Now,
                    UserId = owner.Id,
                    Status = ApplicationStatus.Zaakceptowany,
                    Note = string.Empty
                });
            }
            else if (acceptanceType.Type == Domain.ApplicationAcceptanceType.Structure)
            {
                application.AcceptanceUserId = owner.Id;
                application.AcceptanceRoleId = null;

                if (definition.UseEmailService)
                {
                    application.Emails.Add(new Domain.ApplicationEmailActivity()
                    {
                        Type = ApplicationEmailActivityType.AcceptanceUser,
                        CreatedDate = DateTime.Now,
                        UserId = application.AcceptanceUserId
                    });
                }
            }

            // Only applications accepted during creation raise the accepted event here.
            if (application.Status == ApplicationStatus.Zaakceptowany)
                application.AddDomainEvent(new UserApplicationAcceptedEvent(application));

            return application;
        }

        /// <summary>
        /// True when a non-rejected timed application of the owner for this definition falls in the
        /// time window by GetBetweenTimes. All-day applications are excluded.
        /// </summary>
        public bool Any(int definitionId, string ownerId, DateTime timeStart, DateTime timeEnd)
        {
            return _userApplicationCache.GetCache()
                .Where(c => c.HasTime())
                .RemoveRejected()
                .GetBetweenTimes<UserApplicationCacheModel>(timeStart, timeEnd)
                .Any(c => c.OwnerId == ownerId && c.ApplicationId == definitionId);
        }

        /// <summary>
        /// Matches only single-day applications that start and end on day. A two-day application
        /// covering day does not match. applicationIdToIgnore excludes the one being edited.
        /// </summary>
        public bool Any(int definitionId, string ownerId, DateTime day, int? applicationIdToIgnore)
        {
            return _userApplicationCache.GetCache()
                .RemoveRejected()
                .Any(c =>
                    c.OwnerId == ownerId &&
                    (!applicationIdToIgnore.HasValue || applicationIdToIgnore.Value != c.Id) &&
                    c.ApplicationId == definitionId &&
                    c.StartDate.Date == day.Date &&
                    c.EndDate.Date == day.Date
                );
        }

        /// <summary>
        /// True when another non-rejected application of this definition is linked to the work
        /// time. Owners are not compared.
        /// </summary>
        public bool Any(int definitionId, int workTimeId, int? applicationIdToIgnore)
        {
            return _userApplicationCache.GetCache()
                .RemoveRejected()
                .Any(userApplication =>
                    (!applicationIdToIgnore.HasValue || applicationIdToIgnore.Value != userApplication.Id) &&
                    userApplication.WorkTimeId == workTimeId &&
                    userApplication.ApplicationId == definitionId
                );
        }

        /// <summary>
        /// Attaches a stub with only the key and the two fields and marks just those properties
        /// modified. A later SaveChanges then updates only ErpStatus and LastModified. Entity
        /// Framework rejects the attach if another instance with the same Id is already tracked.
        /// </summary>
        private void AttachErpStatus(int id, Domain.Common.ErpStatus status, DateTime lastUpdate)
        {
            var application = new Domain.UserApplication();
            application.Id = id;
            application.ErpStatus = status;
            application.LastModified = lastUpdate;

            var entity = _context.Attach(application);
            entity.Property(prop => prop.ErpStatus).IsModified = true;
            entity.Property(prop => prop.LastModified).IsModified = true;
        }

        /// <summary>
        /// Only ids found in the cache move. Wyslany goes to OczekiwanieNaWysylke and
        /// BlockedResolved goes to OczekiwanieNaUsuniecie. Other statuses are left alone, and
        /// nothing here saves the changes.
        /// </summary>
        public void ChangeErpStatusResendToErp(IEnumerable<int> ids)
        {
            var readyToSendIds = _userApplicationCache.GetCache()
                .Where(c => ids.Contains(c.Id))
                .Where(c => c.ErpStatus == ErpStatus.Wyslany)
                .Select(c => c.Id)
                .ToList();

            // One timestamp is shared by every change in this call.
            var now = DateTime.Now;

            foreach (var id in readyToSendIds)
                AttachErpStatus(id, ErpStatus.OczekiwanieNaWysylke, now);

            var blockedResolvedIds = _userApplicationCache.GetCache()
                .Where(c => ids.Contains(c.Id))
                .Where(c => c.ErpStatus == ErpStatus.BlockedResolved)
                .Select(c => c.Id)
                .ToList();

            foreach (var id in blockedResolvedIds)
                AttachErpStatus(id, ErpStatus.OczekiwanieNaUsuniecie, now);
        }

        /// <summary>
        /// Decides whether the current user should be shown an HR item as waiting on them: as the
        /// assigned acceptor, as deputy of that acceptor, or by holding or replacing the assigned
        /// role.
        /// </summary>
        public bool ShowBadge(Domain.UserApplications.UserApplicationHrItemStatus status, string? acceptanceUserId, int? acceptanceRoleId, string userId, UserStructure structure)
        {
            // Accepted or rejected items never need action.
            if (status is Domain.UserApplications.UserApplicationHrItemStatus.Accepted or Domain.UserApplications.UserApplicationHrItemStatus.Rejected or Domain.UserApplications.UserApplicationHrItemStatus.Accepted)
                return false;

            // An item with neither an acceptor user nor a role waits on nobody.
            if (string.IsNullOrWhiteSpace(acceptanceUserId) && !acceptanceRoleId.HasValue)
                return false;

            if (acceptanceUserId == userId)
                return true;

            if (structure.UserIdsWhereIamDeputy.Contains(acceptanceUserId))
                return true;

            if (acceptanceRoleId.HasValue)
            {
                // The user's own roles and the roles they are replacing both qualify.
                if (structure.UserRoles.Concat(structure.ReplacedRoles()).Contains(acceptanceRoleId.Value))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same rules for cached applications, but a pending deputy acceptance comes first.
        /// </summary>
        private bool ShowBadge(UserApplicationCacheModel application, string userId, UserStructure structure)
        {
            if (application.Status is ApplicationStatus.Zaakceptowany or ApplicationStatus.Odrzucony or ApplicationStatus.Zaakceptowany)
                return false;

            // While a deputy is set and has not accepted yet, only that deputy sees the badge,
            // even if an acceptor is already assigned.
            if (!String.IsNullOrEmpty(application.DeputyId) && !application.DeputyAccepted)
            {
                return application.DeputyId == userId;
            }
            else
            {
                if (String.IsNullOrWhiteSpace(application.AcceptanceUserId) && !application.AcceptanceRoleId.HasValue)
                    return false;

                if (application.AcceptanceUserId == userId)
                    return true;

                if (structure.UserIdsWhereIamDeputy.Contains(application.AcceptanceUserId))
                    return true;

                if (application.AcceptanceRoleId.HasValue)
                {
                    if (structure.UserRoles.Concat(structure.ReplacedRoles()).Contains(application.AcceptanceRoleId.Value))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The user structure is built once per call and reused for every item filtered.
        /// </summary>
        private List<SettlementHrItemCacheModel> ApplyImportantOnlyFlag(
            IEnumerable<SettlementHrItemCacheModel> list,
            Domain.ApplicationUser user, Guid companyId)
        {
            var structure = _userRepository.BuildUserStructure(companyId, user);

            return list.Where(a =>
                ShowBadge(a.Status, a.AcceptanceUserId, a.AcceptanceRoleId, user.Id, structure)).ToList();
        }

        private List<UserApplicationCacheModel> ApplyImportantOnlyFlag(IEnumerable<UserApplicationCacheModel> list, Domain.ApplicationUser user, Guid companyId)
        {
            var structure = _userRepository.BuildUserStructure(companyId, user);

            return list.Where(a => ShowBadge(a, user.Id, structure)).ToList();
        }

        /// <summary>
        /// Access means the application appears in GetUserApplications for this user and company,
        /// so it follows whatever rules that method applies.
        /// </summary>
        public bool UserApplicationAccess(string userId, Guid companyId, int userApplicationId)
        {
            return GetUserApplications(userId, companyId)
                .Any(a => a.Id == userApplicationId);
        }
    }
}
