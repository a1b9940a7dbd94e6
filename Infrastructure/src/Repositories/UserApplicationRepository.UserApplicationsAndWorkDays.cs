/*
 * Implements the part of the user application repository that decides which applications a user
 * may see, counts calendar and work days, and prepares a new application's group, acceptance step
 * and mail activities. The read paths work over the in-memory application and definition caches.
 * They narrow results by company, role and structure membership, then add applications allowed by
 * cross-group or creation-role rules. The write paths change the passed UserApplication in place.
 * InitMails reads the AcceptanceUserId that InitAcceptanceStep sets, so the activities it records
 * depend on that step having run first.
 */
using Application;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Application.Core.Solid.CalendarDayEntities;
using Domain.UserApplications;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    #region Bonus workflow

    /// <summary>
    /// Grants access when the general UserApplicationAccess check passes. Otherwise it loads the
    /// application's bonus workflow record, untracked and with its UserApplication, and grants
    /// access only if the permission service resolves a workflow level for it. An application with
    /// no bonus record is denied.
    /// </summary>
    public async Task<bool> BonusWorkflowAccess(string userId, Guid companyId, int userApplicationId)
    {
        if (UserApplicationAccess(userId, companyId, userApplicationId))
            return true;

        var bonusData = await _context.BonusWorkflowData
            .AsNoTracking()
            .Include(w => w.UserApplication)
            .FirstOrDefaultAsync(w => w.UserApplicationId == userApplicationId);

        return bonusData != null && _bonusWorkflowPermissionService.ResolvePermittedWorkflowLevel(bonusData).HasValue;
    }

    #endregion
    
    /// <summary>
    /// Returns the start and end times of the owner's accepted, timed applications whose
    /// definitions are flagged WorkTimeConflict in this company. The definition ids go into a set
    /// first, so each application check is a hash lookup. GetBetweenDates receives the same day as
    /// both bounds. The Value reads rely on the HasTime filter above them.
    /// </summary>
    public List<(DateTime StartTime, DateTime EndTime)> GetHourlyWorkTimeConflictApplicationsForDay(Guid companyId, string userId, DateTime day)
    {
        var conflictDefinitionIds = _applicationCache.GetCache()
            .GetByCompanyId(companyId)
            .Where(d =>
                d.WorkTimeConflict)
            .Select(d => d.Id)
            .ToHashSet();

        return _userApplicationCache.GetCache()
            .RemoveNotAccepted()
            .Where(a => a.OwnerId == userId && a.CompanyId == companyId)
            .Where(a => a.HasTime())
            .Where(a => conflictDefinitionIds.Contains(a.ApplicationId))
            .GetBetweenDates(day, day)
            .Select(a => (a.StartTime!.Value, a.EndTime!.Value))
            .ToList();
    }

    /// <summary>
    /// Builds the list of applications the user may see in a company. Application admins get every
    /// company application, and removed-from-ERP entries are filtered out unless they also hold
    /// CanApplicationRemovedFromErp. Other users get applications of visible definitions that pass
    /// the structure check. Cross-group applications are then added, except when importantOnly is
    /// set, followed by creation-role applications, with ids deduplicated through resultIds.
    /// </summary>
    public List<UserApplicationCacheModel> GetUserApplications(string userId, Guid companyId, bool importantOnly = false, int[]? filterByDefinitionIds = null)
    {
        var users = _cache.GetUsersByCompany(companyId);
        var user = users.Find(s => s.Id == userId)!;
        var aproveAll = user.InRole(companyId, _cache, AuthRoles.CanApplicationAdminView, false);
        var displayAll = user.InRole(companyId, _cache, AuthRoles.CanApplicationRemovedFromErp, true);

        // When definition ids are given, GetByDefinitions prefilters the cache for this user.
        // Otherwise all cached applications are taken, across companies, and each later branch
        // narrows them by CompanyId.
        var userApplications = filterByDefinitionIds == null
            ? _userApplicationCache.GetCache().ToList()
            : _userApplicationCache.GetCache().GetByDefinitions(filterByDefinitionIds, userId).ToList();

        var applicationDefinitions = _applicationCache.GetCache().GetByCompanyId(companyId).ToArray();
        if (aproveAll)
        {
            if (importantOnly)
                return ApplyImportantOnlyFlag(userApplications.Where(a => a.CompanyId == companyId).ApplyRemovedFromErpPermissions(displayAll), user, companyId);

            return displayAll
                ? userApplications.Where(a => a.CompanyId == companyId).ToList()
                : userApplications.Where(a => a.CompanyId == companyId).ApplyRemovedFromErpPermissions(false).ToList();
        }
        
        var structure = _userRepository.BuildUserStructure(companyId, user, true, true, true, false);
        var userRoles = structure.GetRoleIds();
        var userGroups = structure.GetGroupIds(true);
        var requiredConflictErpIds = GetRequiredConflictErpIds(companyId);
        // hideErp comes from the settlements delegation admin role and is passed to both the
        // visibility validation and GetByStructure.
        var hideErp = user.InRole(companyId, _cache, AuthRoles.CanSettlementsDelegationAdminView, true);
        
        var visibleDefinitionIds = applicationDefinitions.ValidateVisibility(
            userGroups,
            userRoles,
            requiredConflictErpIds,
            hideErp)
            .Select(d => d.Id)
            .ToArray();
        
        // Holding any one of the three acceptance roles counts as contract permission for
        // GetByStructure.
        var hasUserApplicationContractPermission = user.InRole(companyId, _cache, AuthRoles.CanApplicationAccept, false) 
                                                   || user.InRole(companyId, _cache, AuthRoles.CanApplicationAcceptForce, false) 
                                                   || user.InRole(companyId, _cache, AuthRoles.CanApplicationAcceptForceAdmin, false);

        var ownerIds = structure.GetUserIds(true, true);
        var resultApplications = userApplications
            .Where(a => a.CompanyId == companyId)
            .GetByDefinitions(visibleDefinitionIds, user.Id)
            .ApplyRemovedFromErpPermissions(displayAll)
            .GetByStructure(applicationDefinitions, user.Id, ownerIds, structure.UserRoles, hasUserApplicationContractPermission, false, hideErp)
            .ToList();

        // Ids already in the result, used to skip duplicates from the two additional sources
        // below.
        var resultIds = resultApplications.Select(s => s.Id).ToHashSet();
        
        if (!importantOnly)
        {
            // obce wnioski z tych samych grup w strukturze (import-export)
            foreach (var cross in GetAdditionalUserApplicationCrossAllowedByGroups(companyId, userId, userApplications, applicationDefinitions).Where(x => !resultIds.Contains(x.Id)))
            {
                // The Where over resultIds is evaluated lazily for each item. Adding each id here
                // therefore also drops a second yield of the same application, which the
                // SkipStructure branch produces when several groups match.
                resultApplications.Add(cross);
                resultIds.Add(cross.Id);
            }
        }

        // This Where runs only when AddRange enumerates it, after the cross-group loop, so ids
        // added there are excluded too. The CompanyId filter is applied because userApplications
        // may span companies.
        var additionalContracts = GetAdditionalPermittedRolesUserApplications(companyId, userId, userApplications, applicationDefinitions)
            .Where(x => !resultIds.Contains(x.Id));
        
        resultApplications.AddRange(additionalContracts.Where(x => x.CompanyId == companyId));

        return resultApplications;
    }
    
    /// <summary>
    /// Maps each definition that has creation role permits and is not HideAlways to the ids of the
    /// users returned by CreationRolesFilteredUsers for the current user. It then lazily yields
    /// source applications whose owner is in the set for their definition. Dictionary.Add throws if
    /// a definition id appears twice in definitions.
    /// </summary>
    private IEnumerable<UserApplicationCacheModel> GetAdditionalPermittedRolesUserApplications(Guid companyId, string userId, List<UserApplicationCacheModel> source, Domain.ApplicationBase[] definitions)
    {
        var definitionAllowedUsers = new Dictionary<int, HashSet<string>>();

        foreach (var applicationDefinition in definitions.Where(x => x.RoleCreationPermits.Count > 0 && x.DefaultVisibility != ApplicationDefaultVisibility.HideAlways))
        {
            definitionAllowedUsers.Add(applicationDefinition.Id, 
                CreationRolesFilteredUsers(companyId, applicationDefinition.Id, userId, true).Select(x => x.Id).ToHashSet());
        }

        return source.Where(x =>
            definitionAllowedUsers.ContainsKey(x.ApplicationId)
            &&
            definitionAllowedUsers[x.ApplicationId].Contains(x.OwnerId));
    }

    /// <summary>
    /// Iterator that yields source applications whose definition has cross-allowed groups and is
    /// not HideAlways. Applications whose ApplicationId is not among definitions, including other
    /// companies' applications, get null and fail the pattern. The structure is built once per
    /// enumeration, before the first item.
    /// </summary>
    private IEnumerable<UserApplicationCacheModel> GetAdditionalUserApplicationCrossAllowedByGroups(Guid companyId, string userId, List<UserApplicationCacheModel> source,
        Domain.ApplicationBase[] definitions)
    {
        var structureUsers = _cache.GetStructureUsers(companyId);
        var structure = _userRepository.BuildStructure(structureUsers).ToList();

        foreach (var userApplication in source)
        {
            var definition = definitions.FirstOrDefault(d => d.Id == userApplication.ApplicationId);

            if (definition is 
                {
                    DefaultVisibility: not ApplicationDefaultVisibility.HideAlways, 
                    CrossAllowedGroups.Count: not 0
                })
            {
                var groupIds = definition.CrossAllowedGroups.Select(x => x.GroupId);

                // Here the structure is ignored. The application is yielded once for each listed
                // group where the owner is a worker and the current user a manager, so it can be
                // yielded several times. The continue keeps it from also going through the
                // structure check below.
                if (definition.CrossAllowedGroupsSkipStructure)
                {
                    foreach (var groupId in groupIds)
                    {
                        var ownerInGroup = _userRepository.IsWorkerInGroup(companyId, groupId, userApplication.OwnerId);
                        var manageInGroup = _userRepository.IsManagerInGroup(companyId, groupId, userId);

                        if (ownerInGroup && manageInGroup)
                            yield return userApplication;
                    }

                    continue;
                }

                // Otherwise the owner must be among the users that GetCrossAllowedUserIdsByGroups
                // derives from the company structure for the current user and these groups.
                var crossedUserIds =
                    _userRepository.GetCrossAllowedUserIdsByGroups(structure, userId, groupIds);

                if (crossedUserIds.Contains(userApplication.OwnerId))
                    yield return userApplication;
            }
        }
    }

    /// <summary>
    /// Overwrites WorkDays and CalendarDays from the owner's calendar over the application's date
    /// range.
    /// </summary>
    public async Task SetWorkDays(UserApplication a)
    {
        var (calendarDays, workDays) = await CalculateWorkDays(a.OwnerId, a.StartDate, a.EndDate, a.CompanyId);
        a.WorkDays = workDays;
        a.CalendarDays = calendarDays;
    }

    public void SetGroup(UserApplication a)
    {
        var user = _cache.FindUser(a.OwnerId);
        // Leaves GroupId unchanged when the owner is not in the user cache.
        if (user is null) return;

        SetGroup(a, user);
    }

    private void SetGroup(UserApplication a, Domain.ApplicationUser owner)
    {
        // Takes the first membership in the application's company where the owner is a worker or
        // ERP worker. With none, GroupId becomes null.
        a.GroupId = owner.Groups.Where(c => c.Group.CompanyId == a.CompanyId).FirstOrDefault(gr => gr.Worker || gr.WorkerErp)
            ?.GroupId;
    }

    public async Task<(int calendarDays, int workDays)> CalculateWorkDays(string userId, DateTime startDate, DateTime endDate, Guid companyId)
    {
        var userCalendarDays = await _calendarDayService.GetList(startDate, endDate, userId, companyId);
        return CalculateDays(userCalendarDays, startDate, endDate);
    }

    /// <summary>
    /// Returns false when the definition does not check minimum continuity or has no minimum set.
    /// Otherwise it returns true if calendarDays reaches the minimum, or if the owner already has a
    /// non-rejected application of this definition starting in that year which does. Example:
    /// minimum 14, calendarDays 10, and an earlier 15-day application that year gives true. First
    /// throws if applicationId is not cached.
    /// </summary>
    public bool RequiredContinuityDaysValidated(string userId, int year, int applicationId, int calendarDays)
    {
        var definition = _applicationCache.GetCache().First(a => a.Id == applicationId);

        if (!definition.CheckMinContinuityDays) return false;
        if (!definition.MinContinuityDays.HasValue) return false;
        if (definition.MinContinuityDays.Value <= calendarDays) return true;

        return _userApplicationCache.GetCache().RemoveRejected()
            .Where(c => c.OwnerId == userId)
            .Where(a => a.StartDate.Year == year)
            .Where(a => a.ApplicationId == applicationId)
            .Where(a => a.CalendarDays >= definition.MinContinuityDays.Value)
            .Any();
    }

    public (int calendarDays, int workDays) CalculateWorkDays(List<CalendarDay> userCalendarDays, DateTime startDate, DateTime endDate)
    {
        return CalculateDays(userCalendarDays, startDate, endDate);
    }

    /// <summary>
    /// Walks each date from start to end inclusive. Every date counts as a calendar day, but a date
    /// is a work day only if the list has an entry for it with scheduled work ticks above zero.
    /// Example: Mon with 8h, Tue with 0h and Wed missing gives (3, 1). A start after end gives (0,
    /// 0). Each step scans the whole list.
    /// </summary>
    private static (int calendarDays, int workDays) CalculateDays(List<CalendarDay> userCalendarDays, DateTime start, DateTime end)
    {
        var calendarDays = 0;
        var workDays = 0;

        while (start <= end)
        {
            var day = userCalendarDays.FirstOrDefault(a => a.Day.Date == start.Date);

            if (day == null)
            {
                calendarDays++;
                start = start.AddDays(1);
                continue;
            }

            if (day.ScheduleWorkHoursTicks > 0)
                workDays++;

            calendarDays++;
            start = start.AddDays(1);
        }

        return (calendarDays, workDays);
    }

    public void InitMails(UserApplication a, Domain.ApplicationBase definition)
    {
        // Nothing is recorded when the definition disables the email service.
        if (!definition.UseEmailService)
            return;

        // The owner gets an AcceptanceUser activity only when someone else is the acceptor.
        if (a.AcceptanceUserId != a.OwnerId)
            a.Emails.Add(new ApplicationEmailActivity(ApplicationEmailActivityType.AcceptanceUser, a.OwnerId));

        SendEmails(a, definition, string.Empty, a.PeriodId.HasValue, UserApplicationEmailType.WaitingAccept);

        // A deputy who is not the acceptor gets WasAcceptedByDeputy if they already accepted,
        // otherwise AcceptanceDeputy.
        if (!string.IsNullOrWhiteSpace(a.DeputyId) && a.AcceptanceUserId != a.DeputyId)
            a.Emails.Add(new ApplicationEmailActivity
            {
                Type = a.DeputyAccepted ? ApplicationEmailActivityType.WasAcceptedByDeputy : ApplicationEmailActivityType.AcceptanceDeputy,
                CreatedDate = DateTime.Now,
                UserId = a.DeputyId
            });
    }

    public void InitAcceptanceStep(UserApplication a, Domain.ApplicationBase definition, string? initUserId = null)
    {
        // Builds the acceptance queue, then resolves the current step into AcceptanceUserId,
        // AcceptanceRoleId or an immediate acceptance.
        a.SetAcceptanceQueue(definition);

        var queue = a.AcceptanceQueue.GetAcceptanceType();
        var hasHrEvents = definition.HrItems.Count > 0;

        // && binds tighter than ||, so this matches EpVerification, or ErpAccept only when the
        // definition has HR items.
        if (queue.Type == ApplicationAcceptanceType.EpVerification || queue.Type == ApplicationAcceptanceType.ErpAccept && hasHrEvents)
        {
            // When the owner submits, a definition with more than one queue entry marks the
            // current step done and moves to the first other entry of the application's queue.
            // With a single entry, HR items force owner EpVerification. Without them the step is
            // marked done as ErpAccept, which the switch then accepts at once.
            if (_currentUserService.UserId == a.OwnerId)
            {
                if (definition.AcceptanceQueue.Count > 1)
                {
                    queue.Done = true;
                    queue = a.AcceptanceQueue.First(x => x != queue);
                }
                else if (hasHrEvents)
                    queue.Type = ApplicationAcceptanceType.EpVerification;
                else
                {
                    queue.Done = true;
                    queue.Type = ApplicationAcceptanceType.ErpAccept;
                }
            }
        }

        switch (queue.Type)
        {
            case ApplicationAcceptanceType.Structure:
                a.AcceptanceUserId = GetUserManager(a.OwnerId, definition.Category.CompanyId);

                // Falls back to the owner as acceptor only when no manager is found but the
                // owner's structure still lists users. Otherwise AcceptanceUserId stays blank.
                if (string.IsNullOrWhiteSpace(a.AcceptanceUserId))
                {
                    var owner = _cache.Find(a.OwnerId);
                    var structure = _userRepository.BuildUserStructure(definition.Category.CompanyId, owner, false, false, true, false);
                    var structureIds = structure.GetUserIds(true, true);

                    if (structureIds.Count > 0)
                        a.AcceptanceUserId = a.OwnerId;
                }

                break;
            case ApplicationAcceptanceType.Role:
                // Uses the first role in the acceptance role path that belongs to the definition's
                // company. If there is none, a UserApplicationException is thrown.
                var permitRole = definition.GetAcceptanceRolePath()
                    .FirstOrDefault(c => c.Role.CompanyId == definition.Category.CompanyId);

                if (permitRole is null)
                    throw new UserApplicationException("Nie skonfigurowano domyślnej roli akceptacyjnej na wniosku");

                a.AcceptanceRoleId = permitRole.RoleId;
                break;
            case ApplicationAcceptanceType.ErpAccept:
                // With HR items the owner handles the ERP step. Without them the application is
                // accepted immediately and marked as waiting to be sent when an HR event
                // definition exists. A history entry records initUserId, which may be null.
                if (hasHrEvents)
                    a.AcceptanceUserId = a.OwnerId;
                else
                {
                    a.Status = ApplicationStatus.Zaakceptowany;
                    if (definition.HrEventDefinitionId != null) a.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
                    a.Acceptances.Add(new AcceptanceHistory { DateTime = DateTime.Now, UserId = initUserId, Status = ApplicationStatus.Zaakceptowany, Note = string.Empty, FromEmail = false});
                }

                break;
            case ApplicationAcceptanceType.EpVerification:
                a.AcceptanceUserId = a.OwnerId;
                break;
            default:
                // Any other acceptance type is rejected.
                throw new ArgumentOutOfRangeException();
        }
    }

    public async Task SetAcceptanceStepProperty(UserApplication a)
    {
        // Role names are loaded from the database once and kept in _roles for later calls on this
        // instance. User display names are re-read from the cache on every call.
        _roles ??= await _context.ApplicationRoles.ToDictionaryAsync(key => key.Id, value => value.Name);
        var users = _cache.GetUsers().ToDictionary(key => key.Id, value => value.DisplayName);

        a.AcceptanceStep = GetAcceptanceStep(a, _roles, users);
    }
}
