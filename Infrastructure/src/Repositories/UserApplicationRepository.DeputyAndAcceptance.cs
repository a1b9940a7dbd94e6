/*
 * Decides who accepts a user application next, records each acceptance step in its history, and
 * registers a deputy once an application is fully accepted. Acceptance reads the current queue
 * from the application's AcceptanceQueue. It either closes that queue outright through
 * SkipAcceptanceQueue or advances within it. For structure queues it uses GetUserManager to climb
 * the manager chain, and for role queues it uses GetNextAcceptanceRoleId to walk the role path.
 * When a queue has no further manager or role, Acceptance calls itself again with force flags so
 * that the queue gets closed. The user cache, the application caches and _context are shared by
 * all of these steps.
 */
using Domain.Enums;
using Domain.Abstractions;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Linq.Expressions;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Returns true only when the manager is in the user cache, is linked to the given company, and
    /// holds one of the three acceptance permissions. The permission can come from a role whose
    /// CompanyId matches or from an additional role for that company. A user missing from the cache
    /// yields a null managerCompany and returns false, so the later uses of manager run only for a
    /// cached user.
    /// </summary>
    private bool ManagerHasAcceptancePermission(string managerId, Guid companyId)
    {
        if (string.IsNullOrWhiteSpace(managerId))
        {
            return false;
        }

        var manager = _cache.FindUser(managerId);
        var managerCompany = manager?.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);

        if (managerCompany == null)
        {
            return false;
        }

        // Permissions are compared by name. List<string>.Contains uses the default string
        // equality, so the names must match exactly, including case.
        var permissions = new List<string>
        {
            AuthRoles.FindRoleName(AuthRoles.CanApplicationAccept, true),
            AuthRoles.FindRoleName(AuthRoles.CanApplicationAcceptForce, true),
            AuthRoles.FindRoleName(AuthRoles.CanApplicationAcceptForceAdmin, true),
        };

        // Roles (by name)
        var roles = manager.ApplicationRoleApplicationUser
            .Select(r => new
            {
                Permissions = r.ApplicationRole.ApplicationRolePermission
                    .Select(perm => perm.IdentityRole.Name),
                r.ApplicationRole.CompanyId,
            })
            .Where(r => r.CompanyId == companyId)
            .ToList();

        // Additional permissions (by name)
        var additionalPerms = manager.AdditionalRoles
            .Select(p => new { p.CompanyId, p.IdentityRole.Name })
            .Where(p => p.CompanyId == companyId)
            .ToList();

        // A single matching permission in any company-scoped role is enough. Roles of other
        // companies were already filtered out above.
        var hasRolePermission = roles.Any(role =>
            role.Permissions.Any(perm => permissions.Contains(perm)));

        var hasAdditionalPermission = additionalPerms.Any(perm =>
            permissions.Contains(perm.Name));

        return hasRolePermission || hasAdditionalPermission;
    }

    /// <summary>
    /// Climbs the manager chain recursively and returns the first manager who passes
    /// ManagerHasAcceptancePermission. For example, if user A's manager B lacks the permission and
    /// B's manager C has it, the call for A recurses once for B and returns C.
    /// </summary>
    public string? GetUserManager(string userId, Guid companyId)
    {
        if (string.IsNullOrWhiteSpace(userId))
        {
            return null;
        }

        // A user missing from the cache has no company link, so no manager is returned.
        var userCompany = _cache.FindUser(userId)?.ApplicationUserCompany
            .FirstOrDefault(c => c.CompanyId == companyId);

        if (userCompany == null)
        {
            return null;
        }

        // A link without a ManagerId ends the chain, so the result is null and the caller sees
        // that no manager is available.
        if (string.IsNullOrWhiteSpace(userCompany.ManagerId))
        {
            return null;
        }

        if (ManagerHasAcceptancePermission(userCompany.ManagerId, companyId))
        {
            return userCompany.ManagerId;
        }

        // The manager is treated as the next user, and the same company is kept for every step up
        // the chain.
        return GetUserManager(userCompany.ManagerId, companyId);
    }

    /// <summary>
    /// Loads every deputy row attached to this application id and marks them for removal on
    /// _context. When no rows exist, nothing is staged.
    /// </summary>
    private async Task RemoveDeputy(UserApplication application)
    {
        var records = await _context.ApplicationUserDeputy
            .Where(c => c.ApplicationId == application.Id)
            .ToListAsync();
        if (records.Count > 0)
        {
            _context.RemoveRange(records);
        }
    }

    /// <summary>
    /// Registers the application's deputy on the owner's link to the definition's company. An
    /// application without a DeputyId is left untouched. If the owner has no such link, the deputy
    /// object is built but never attached, so nothing is stored.
    /// </summary>
    public async Task SetDeputy(UserApplication application, Domain.Application definition)
    {
        if (string.IsNullOrWhiteSpace(application.DeputyId))
        {
            return;
        }

        // The owner's company link is looked up through the definition's category company, not
        // through a company stored on the application.
        var applicationUserCompany = await _context.ApplicationUserCompany
            .FirstOrDefaultAsync(c => c.CompanyId == definition.Category.CompanyId
                                      && c.ApplicationUserId == application.OwnerId);

        var resolvedDeputyGroupIds = ResolveDeputyGroupIds(definition.RestrictDeputyToGroups, application.DeputyGroups);

        // Start is the start date's midnight, and End is midnight of the day after the end date.
        // This makes the range exclusive at the end while still covering the whole last day.
        var deputy = new ApplicationUserDeputy
        {
            ApplicationId = application.Id,
            Start = application.StartDate.Date,
            End = application.EndDate.Date.AddDays(1),
            UserId = application.DeputyId,
            HideHrData = definition.HideDeputyHrData,
        };
        foreach (var groupId in resolvedDeputyGroupIds)
        {
            deputy.Groups.Add(new ApplicationUserDeputyGroup { GroupId = groupId });
        }

        applicationUserCompany?.UserDeputies.Add(deputy);
    }

    /// <summary>
    /// Same steps as the Domain.Application overload, but it reads RestrictDeputyToGroups and
    /// HideDeputyHrData from an ApplicationBase. Acceptance uses this overload when an application
    /// becomes fully accepted.
    /// </summary>
    public async Task SetDeputy(UserApplication application, ApplicationBase definition)
    {
        if (string.IsNullOrWhiteSpace(application.DeputyId))
        {
            return;
        }

        var applicationUserCompany = await _context.ApplicationUserCompany
            .FirstOrDefaultAsync(c => c.CompanyId == definition.Category.CompanyId
                                      && c.ApplicationUserId == application.OwnerId);

        var resolvedDeputyGroupIds = ResolveDeputyGroupIds(definition.RestrictDeputyToGroups, application.DeputyGroups);

        var deputy = new ApplicationUserDeputy
        {
            ApplicationId = application.Id,
            Start = application.StartDate.Date,
            End = application.EndDate.Date.AddDays(1),
            UserId = application.DeputyId,
            HideHrData = definition.HideDeputyHrData,
        };
        foreach (var groupId in resolvedDeputyGroupIds)
        {
            deputy.Groups.Add(new ApplicationUserDeputyGroup { GroupId = groupId });
        }

        applicationUserCompany?.UserDeputies.Add(deputy);
    }

    /// <summary>
    /// Returns group ids only when deputy groups are restricted. For example, restrict true with
    /// groups {3, 7} gives [3, 7], restrict true with null groups gives [], and restrict false
    /// always gives [], whatever groups were chosen.
    /// </summary>
    internal static IReadOnlyCollection<int> ResolveDeputyGroupIds(
        bool restrictDeputyToGroups,
        IEnumerable<UserApplicationDeputyGroup>? deputyGroups)
    {
        return restrictDeputyToGroups
            ? deputyGroups?.Select(g => g.GroupId).ToList() ?? []
            : [];
    }

    /// <summary>
    /// Applies one acceptance action and moves the application to its next acceptor or to a final
    /// status. It returns the type of the queue that was current when the call started. All changes
    /// are made to the application and staged on _context.
    /// </summary>
    public async Task<ApplicationAcceptanceType> Acceptance(UserApplication application, ApplicationBase definition,
        string? acceptancePerson, string? note, ICollection<int> userRoleIds, bool force = false,
        bool rejectIfNextQueue = false, bool forceAdmin = false, bool fromEmail = false)
    {
        // A cancellation request is accepted under the definition of the application it cancels,
        // so all later role paths and flags come from that definition.
        if (application.UserApplicationToCancelId != null)
        {
            definition = GetApplicationToCancelDefinition(application);
        }

        //Pobranie poprzedniej i obecnej/aktualnej kolejki
        var lastActionQueue = application.AcceptanceQueue.GetAcceptanceType();

        // Every branch below treats a null nextQueue as meaning that no queue follows the current
        // one.
        var nextQueue = application.AcceptanceQueue.GetAcceptanceType(lastActionQueue.Id);
        var companyId = definition.Category.CompanyId;
        // The path entry for the role that currently holds the application is used only to decide
        // whether force may skip a Role queue.
        var actualAcceptanceRoleConfiguration = definition.AcceptanceRolePath
            .FirstOrDefault(r => r.Role.Id == application.AcceptanceRoleId);

        var lastAcceptanceType = lastActionQueue.Type;

        // Skipping closes the whole current queue at once instead of advancing one manager or role
        // inside it.
        if (SkipAcceptanceQueue(force, forceAdmin, lastActionQueue, actualAcceptanceRoleConfiguration))
        {
            if (nextQueue == null)
            {
                // Only with no following queue does the outcome become final. rejectIfNextQueue
                // turns that outcome into Odrzucony instead of Zaakceptowany.
                application.Status = rejectIfNextQueue ? ApplicationStatus.Odrzucony : ApplicationStatus.Zaakceptowany;
            }
            else
            {
                application.Status = ApplicationStatus.AkceptacjaPrzelozonego;
            }

            application.Acceptances.Add(new AcceptanceHistory
            {
                DateTime = DateTime.Now,
                UserId = acceptancePerson,
                Status = application.Status,
                Note = note,
                RoleId = application.AcceptanceRoleId,
                FromEmail = fromEmail,
            });

            lastActionQueue.Done = true;

            // Completion steps run in this order: ERP export marking (only when the definition has
            // an HR event definition), the accepted event, clearing the acceptance, deleting
            // removable definition-based attachments, and finally SetDeputy.
            if (application.Status == ApplicationStatus.Zaakceptowany)
            {
                if (definition.HrEventDefinitionId != null)
                {
                    application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
                }

                application.AddDomainEvent(new UserApplicationAcceptedEvent(application));
                application.ClearAcceptance();
                // The filter is deferred and is enumerated by RemoveRange. Attachments without a
                // DefinitionId are always kept.
                var attachmentsToDelete = application.Attachments.Where(c =>
                    c.Attachment.DefinitionId != null && c.Attachment.Definition!.Removable);

                _context.RemoveRange(attachmentsToDelete);

                await SetDeputy(application, definition);
                return lastAcceptanceType;
            }

            // Ostatnia kolejka
            if (application.Status == ApplicationStatus.Odrzucony)
            {
                application.ClearAcceptance();
                return lastAcceptanceType;
            }

            // Status is AkceptacjaPrzelozonego only when nextQueue was non-null, so this check
            // states that for the switch below.
            if (nextQueue == null)
            {
                throw new NoNullAllowedException(nameof(nextQueue));
            }

            // Hands the application to the first acceptor of the next queue. A Structure queue may
            // assign null when the owner has no permitted manager. A Role queue starts at the
            // first role of the definition's role path.
            switch (nextQueue.Type)
            {
                case ApplicationAcceptanceType.Self:
                    application.AcceptanceUserId = application.OwnerId;
                    application.AcceptanceRoleId = null;
                    break;

                case ApplicationAcceptanceType.Structure:
                    application.AcceptanceUserId = GetUserManager(application.OwnerId, companyId);
                    application.AcceptanceRoleId = null;
                    break;

                case ApplicationAcceptanceType.Role:
                    application.AcceptanceUserId = null;
                    var roleId = definition.GetAcceptanceRolePath().FirstOrDefault()?.RoleId;
                    application.AcceptanceRoleId = roleId;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            await SetAcceptanceStepProperty(application);
            return lastAcceptanceType;
        }

        // Advances within the current queue when no skip applies. Queue types not listed here
        // change nothing before SetAcceptanceStepProperty runs.
        switch (lastActionQueue.Type)
        {
            case ApplicationAcceptanceType.Self:
                application.AcceptanceRoleId = null;
                application.AcceptanceUserId = application.OwnerId;
                application.Status = ApplicationStatus.AkceptacjaPrzelozonego;
                application.Acceptances.Add(new AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    UserId = acceptancePerson,
                    Status = application.Status,
                    Note = note,
                });
                break;

            // Moves one permitted manager up from the current acceptor. When none exists, the
            // recursive call passes force=true, and because the queue type is not Role,
            // SkipAcceptanceQueue closes this queue. forceAdmin and fromEmail fall back to false
            // in that call.
            case ApplicationAcceptanceType.Structure:
                application.AcceptanceRoleId = null;
                application.AcceptanceUserId = GetUserManager(application.AcceptanceUserId!, companyId);
                if (string.IsNullOrWhiteSpace(application.AcceptanceUserId))
                {
                    return await Acceptance(application, definition, acceptancePerson, note, userRoleIds, true,
                        rejectIfNextQueue);
                }

                application.Status = ApplicationStatus.AkceptacjaPrzelozonego;
                application.Acceptances.Add(new AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    UserId = acceptancePerson,
                    Status = application.Status,
                    Note = note,
                });

                break;

            // When the acceptor's roles allow no further step, the recursive call sets forceAdmin,
            // which always skips. The history entry records the highest matching user role
            // reported by GetNextAcceptanceRoleId.
            case ApplicationAcceptanceType.Role:
                var nextRoleId = GetNextAcceptanceRoleId(application, definition, userRoleIds, out var highestUserRoleId);
                if (nextRoleId == null)
                {
                    return await Acceptance(application, definition, acceptancePerson, note, userRoleIds, true, rejectIfNextQueue, true);
                }

                application.Status = ApplicationStatus.AkceptacjaPrzelozonego;
                application.Acceptances.Add(new AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    Status = application.Status,
                    UserId = acceptancePerson,
                    RoleId = highestUserRoleId,
                    Note = note,
                });

                application.AcceptanceUserId = null;
                application.AcceptanceRoleId = nextRoleId;

                break;
        }

        await SetAcceptanceStepProperty(application);

        return lastAcceptanceType;
    }

    /// <summary>
    /// Resolves the definition of the application being cancelled in two cache lookups: first the
    /// cancelled application by its id, then its definition by ApplicationId.
    /// </summary>
    private ApplicationBase? GetApplicationToCancelDefinition(UserApplication application)
    {
        if (application.UserApplicationToCancelId == null)
        {
            return null;
        }

        var applicationCache = _userApplicationCache.Find<int>(application.UserApplicationToCancelId.Value);
        return _applicationCache.Find<int>(applicationCache.ApplicationId);
    }

    /// <summary>
    /// forceAdmin always skips. force alone skips every queue type except Role. For a Role queue,
    /// force skips only when the current path entry has FinalAcceptationQueueSkip set. For example,
    /// force=true on a Role queue with no matching path entry returns false.
    /// </summary>
    private static bool SkipAcceptanceQueue(bool force, bool forceAdmin, UserApplicationAcceptanceQueue currentQueue, ApplicationAcceptanceRolePath? actualAcceptanceRoleConfiguration)
    {
        return ((force && currentQueue.Type != ApplicationAcceptanceType.Role)
                || (force && actualAcceptanceRoleConfiguration?.FinalAcceptationQueueSkip == true))
               || forceAdmin;
    }

    /// <summary>
    /// The Domain.Application definition is assigned to ApplicationBase, so this overload shares
    /// all logic with the one above.
    /// </summary>
    public Task<ApplicationAcceptanceType> Acceptance(UserApplication application, Domain.Application definition,
        string? acceptancePerson, string? note, ICollection<int> userRoleIds, bool force = false,
        bool rejectIfNextQueue = false, bool forceAdmin = false, bool fromEmail = false)
    {
        ApplicationBase appBase = definition;
        // All arguments, including force, forceAdmin and fromEmail, are passed on to the
        // ApplicationBase overload.
        return Acceptance(application, appBase, acceptancePerson, note, userRoleIds, force, rejectIfNextQueue,
            forceAdmin, fromEmail);
    }

    /// <summary>
    /// This overload writes the corrected role back into acceptanceUserRolePair.AcceptanceRoleId,
    /// while the ApplicationBase overload works on a local copy. For example, with path orders 1 →
    /// role 5 and 2 → role 9 and no current role, the pair is set to 5. If the user lacks role 5,
    /// the result is null.
    /// </summary>
    public int? GetNextAcceptanceRoleId(IAcceptanceUserRolePair acceptanceUserRolePair, Domain.Application definition, ICollection<int> userRoleIds, out int highestUserRoleId)
    {
        highestUserRoleId = 0;
        var rolePathPairs = definition
            .AcceptanceRolePath
            .Select(c => new { c.RoleId, c.Order })
            .OrderBy(c => c.Order)
            .ToList();

        if (acceptanceUserRolePair.AcceptanceRoleId == null
            || rolePathPairs.All(c => c.RoleId != acceptanceUserRolePair.AcceptanceRoleId.Value))
        {
            acceptanceUserRolePair.AcceptanceRoleId = rolePathPairs.FirstOrDefault()?.RoleId;
        }

        // A user who does not hold the current role cannot move the application along the path, so
        // the result is null.
        if (acceptanceUserRolePair.AcceptanceRoleId != null
            && !userRoleIds.Contains(acceptanceUserRolePair.AcceptanceRoleId.Value))
        {
            return null;
        }

        // An empty role path leaves the current role null, which also gives null.
        if (acceptanceUserRolePair.AcceptanceRoleId == null)
        {
            return null;
        }

        var actualPair = rolePathPairs
            .Select(c => new ApplicationAcceptanceRolePathOptions { Order = c.Order, RoleId = c.RoleId }).ToList();

        // The next role id and highestUserRoleId both come from GetNextRoleId, using the path
        // sorted by Order.
        return GetNextRoleId(actualPair, acceptanceUserRolePair.AcceptanceRoleId.Value, userRoleIds, out highestUserRoleId);
    }

    /// <summary>
    /// Walks either the additional role path or GetAcceptanceRolePath, depending on
    /// useAdditionalRolePath. The application itself is not modified. Acceptance calls this
    /// overload without the flag, so it always uses the main path.
    /// </summary>
    public int? GetNextAcceptanceRoleId(IAcceptanceUserRolePair acceptanceUserRolePair, ApplicationBase definition,
        ICollection<int> userRoleIds, out int highestUserRoleId, bool useAdditionalRolePath = false)
    {
        //acceptanceUserRolePair to jest application
        highestUserRoleId = 0;
        var actualUserRoleId = acceptanceUserRolePair.AcceptanceRoleId;

        var rolePathPairs = useAdditionalRolePath
            ? definition.AdditionalAcceptanceRolePath.Select(c => new { c.RoleId, c.Order }).OrderBy(c => c.Order)
                .ToList()
            : definition.GetAcceptanceRolePath().Select(c => new { c.RoleId, c.Order }).OrderBy(c => c.Order).ToList();

        // A role missing from the path is replaced by the path's first role. With an empty path it
        // becomes null, and in Acceptance that leads to the forceAdmin skip.
        if (actualUserRoleId == null
            || rolePathPairs.All(c => c.RoleId != actualUserRoleId))
        {
            actualUserRoleId = rolePathPairs.Count > 0 ? rolePathPairs.First().RoleId : null;
        }

        if (actualUserRoleId != null
            && !userRoleIds.Contains(actualUserRoleId.Value))
        {
            return null;
        }

        if (actualUserRoleId == null)
        {
            return null;
        }

        var actualPair = rolePathPairs
            .Select(c => new ApplicationAcceptanceRolePathOptions { Order = c.Order, RoleId = c.RoleId }).ToList();

        return GetNextRoleId(actualPair, actualUserRoleId.Value, userRoleIds, out highestUserRoleId);
    }

    /// <summary>
    /// Returns the company's cached applications whose ERP status is one of the three listed
    /// values, oldest Created first. OczekiwanieNaWysylke is the status Acceptance sets on final
    /// acceptance when the definition has an HR event definition. The query is deferred until it is
    /// enumerated.
    /// </summary>
    private IEnumerable<UserApplicationCacheModel> GetApplicationsForExport(Guid companyId)
    {
        return _userApplicationCache.Where(c => c.CompanyId == companyId)
            .Where(app =>
            app.ErpStatus is ErpStatus.OczekiwanieNaWysylke
            or ErpStatus.PaymentRegisterOk or ErpStatus.GeneratedMasiveImportXlsx).OrderBy(c => c.Created);
    }
}
