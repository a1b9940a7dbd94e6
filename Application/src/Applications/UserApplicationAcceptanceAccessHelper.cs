using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Controllers.ViewModels;
using Domain;
using Domain.Enums;
using Domain.UserApplications;

namespace Application.Applications;

/// <summary>
/// Access checks for accepting, final-accepting, rejecting, cancelling and deputy-accepting
/// requests; every method returns false as soon as one rule fails.
/// </summary>
public static class UserApplicationAcceptanceAccessHelper
{
  /// <summary>
  /// Admins pass once status allows, skipping deputy and structure checks. When ids is null it is
  /// built here; when given, it is added to in place, so callers passing a shared collection see
  /// those additions.
  /// </summary>
  public static bool FinalAcceptApplicationAccess(UserApplication application, ApplicationBase definition, ApplicationBase acceptationApplicationDefinition, string userId, bool canApplicationAccept, bool canApplicationAcceptForceAdmin, bool canApplicationAcceptForce, Guid companyId, ICache cache, IRepositoryWrapper repository, ICollection<string> ids = null, string acceptancePersonHasManager = null)
  {
    // Requests using settlements are never accepted through this path; every method in this class
    // returns false for them.
    if (definition.UseSettlements) { return false; }

    // Sprawdź, czy wniosek jest w odpowiednim stanie
    if (!(application.Status == ApplicationStatus.Nowy || application.Status == ApplicationStatus.AkceptacjaPrzelozonego || application.Status == ApplicationStatus.Error)) { return false; }

    // Jeśli jest administratorem, zakończ
    if (canApplicationAcceptForceAdmin) { return true; }

    // Są wymagania dla zastępcy
    if (definition.DeputyAcceptanceRequired)
    {
      // A pending deputy acceptance blocks final acceptance only when a deputy is actually set.
      if (!string.IsNullOrEmpty(application.DeputyId))
      {
        if (!application.DeputyAccepted)
        {
          return false;
        }
      }
    }

    // Pobranie danych użytkownika
    var user = cache.FindUser(userId);

    // Określ wymagania dla zezwolenia na wymuszanie
    var canApplicationAccceptForceDistinct = definition.OnlyInitialAcceptationRoles.Select(x => x.RoleId).Intersect(user.GetUserRoleIds(companyId)).Any() && definition.EnableOnlyInitialAcceptationRestriction;
    // Force is withdrawn from users holding an initial-acceptance-only role, but only when the
    // definition enables that restriction.
    var canApplicationAccceptForceAdvanced = canApplicationAcceptForce && !canApplicationAccceptForceDistinct;

    // Sprawdzenie typu akceptacji
    switch (AcceptanceHelper.GetAcceptanceType(application.AcceptanceQueue).Type)
    {
      // Only the user currently named as acceptor may act while the request waits for a deputy,
      // even with force rights.
      case ApplicationAcceptanceType.ForDeputy:
        // Zastępca właśnie musi zaakceptować wniosek
        return application.AcceptanceUserId == userId;
      case ApplicationAcceptanceType.Structure:
        // Zastępca stał się osobą zaakceptującą
        if (application.AcceptanceUserId == userId & canApplicationAccceptForceAdvanced) { return true; }
        // Wnioskodawca nie może zaakceptować podania
        if (application.OwnerId == userId) { return false; }

        // Trzeba pobrać strukture użytkownika jeżeli nie została przypisana
        if (ids == null)
        {
          // Built only when the caller gave no ids, so callers checking many requests can pass a
          // precomputed list.
          var structure = repository.User.BuildUserStructure(companyId, user, false, false, false, false);
          // Lista podległych użytkowników zgodnie z strukturą
          ids = structure.GetUserIds(true, true);
          // Sprawdź jeszcze dodatkowo, czy zastępca zatwierdza podanie u osoby której zastępuje
          foreach (var item in structure.UserIdsWhereIamDeputy)
          {
            ids.Add(item);
          }
        }

        // Cross allowed group accept
            var uids = definition.CrossAllowedGroups.Select(x => x.GroupId).ToList();
            // Cross groups add acceptors: when skipping structure, membership is checked per group
            // directly; otherwise managers are resolved from the cached structure.
            if (definition.CrossAllowedGroupsSkipStructure)
            {
                foreach (var uid in uids)
                {
                    // Check if UserApplicationOwnerId is a worker in a group
                    var uaoidIsWorkerInGroup = repository.User.IsWorkerInGroup(companyId, uid, application.OwnerId);
                    // Check if userId is a manager in a group
                    var userIdIsManagerInGroup = repository.User.IsManagerInGroup(companyId, uid, userId);
                    // Check if userId is not owner of application
                    var userIdIsNotUserApplicationOwnerId = userId == application.OwnerId;
                    // The third flag is true when the user IS the owner, so the negation excludes
                    // owners despite the name.
                    if (uaoidIsWorkerInGroup && userIdIsManagerInGroup && !userIdIsNotUserApplicationOwnerId)
                    {
                        ids.Add(userId);
                    }
                }
            }
            else
            {
                // Cache
                var allStructureUsers = cache.GetStructureUsers(companyId);
                var structure = repository.User.BuildStructure(allStructureUsers);
                var managers = repository.User.GetCrossAllowedManagerIdsByGroups(structure, userId, uids);

                // A null result adds no acceptors.
                if (managers != null)
                {
                    foreach (var item in managers)
                    {
                        ids.Add(item);
                    }
                }
            }

        // Dodatkowe zabezpieczenie, sprawdzamy informację o przełożonym osoby przypisanej do akceptacji
        if(string.IsNullOrWhiteSpace(acceptancePersonHasManager))
            {
                // The manager lookup and the plain acceptance check run only when the caller gave
                // no manager.
                acceptancePersonHasManager = repository.UserApplication.GetUserManager(userId, companyId);

                if (AcceptApplicationAccess(application, acceptationApplicationDefinition, userId, canApplicationAccept, companyId, cache, repository, ids.Distinct().ToList()))
                {
                    // Plain acceptance grants final acceptance here only for a user with no
                    // manager of their own.
                    if(string.IsNullOrWhiteSpace(acceptancePersonHasManager)) 
                        return true; 
                }
            }


        // Sprawdzenie wymagań posiadania uprawnień i czy podanie oczekuje na akceptację przez użytkownika
        if (ids.Contains(application.AcceptanceUserId) & canApplicationAccceptForceAdvanced) { return true; }

            // With force rights, a user found in their own ids list (e.g. added by a cross group)
            // may accept.
            if (canApplicationAccceptForceAdvanced && ids.Contains(userId)) { return true; }
        break;
      // Role queue: the owner is blocked only if they have neither a manager nor subordinates.
      case ApplicationAcceptanceType.Role:
        // Pobranie struktur
        var moduleUser = cache.FindUser(userId);
        var moduleUserStructure = repository.User.BuildUserStructure(companyId, moduleUser, false, false, false, false);
        var roleIds = moduleUserStructure.GetRoleIds();

        // Wnioskodawca nie może zaakceptować podania
        if (application.OwnerId == userId)
        {
          // Pobranie upranwienia użytkownika
          var roleAllowanceUserManager = repository.User.GetUserManager(userId, definition.Category.CompanyId);
          var roleAllowanceUserIds = moduleUserStructure.GetUserIds(true, true);
          if(roleAllowanceUserManager == null && roleAllowanceUserIds.Count == 0)
          {
            return false;
          }
        }

        // Pobieranie następnej roli aplikacji
        var nextAcceptanceRoleId = repository.UserApplication.GetNextAcceptanceRoleId(application, acceptationApplicationDefinition, roleIds, out var _, false);

        // Zezwalaj na zakończenie dla edytora
        if (!nextAcceptanceRoleId.HasValue)
        {
          // With no next role left in the queue, ordinary acceptance is enough to finish the
          // request.
          if (AcceptApplicationAccess(application, acceptationApplicationDefinition, userId, canApplicationAccept, companyId, cache, repository, ids)) { return true; }
        }

        // Sprawdzenie role
        if ((application.AcceptanceRoleId.HasValue && roleIds.Contains(application.AcceptanceRoleId.Value)) & canApplicationAccceptForceAdvanced) { return true; }
        break;
    }

    return false;
  }

  /// <summary>
  /// Ordinary (non-final) acceptance; requires the accept permission and a request in New,
  /// Processing or Error.
  /// </summary>
  public static bool AcceptApplicationAccess(UserApplication application, ApplicationBase definition, string userId, bool canApplicationAcceptPerm, Guid companyId, ICache cache, IRepositoryWrapper repository, ICollection<string> ids = null)
  {
    if (definition.UseSettlements) { return false; }

    // Sprawdzenie uprawnienia do akceptowania wniosków
    if (!canApplicationAcceptPerm) { return false; }

    // Sprawdzenie wymagań dla zastępcy
    if (definition.DeputyAcceptanceRequired)
    {
      if (!string.IsNullOrEmpty(application.DeputyId))
      {
        if (!application.DeputyAccepted)
        {
          return false;
        }
      }
    }

    // Sprawdź, czy wniosek jest w odpowiednim stanie
    if (!(application.Status == ApplicationStatus.Nowy || application.Status == ApplicationStatus.AkceptacjaPrzelozonego || application.Status == ApplicationStatus.Error)) { return false; }

    // Sprawdzenie typu akceptacji
    switch (AcceptanceHelper.GetAcceptanceType(application.AcceptanceQueue).Type)
    {
      // Deputy-stage requests cannot be accepted here; only FinalAcceptApplicationAccess lets the
      // named acceptor through.
      case ApplicationAcceptanceType.ForDeputy:
        // Zastępka nie może zaakceptować wniosku
        return false;
      case ApplicationAcceptanceType.Structure:
        if (application.AcceptanceUserId == userId) { return true; }

                // Cross-group checks run before the owner check, so a cross-group manager passes
                // even when the group check alone would have stopped only owners.
                if(definition.CrossAllowedGroups.Count > 0)
                {
                    // Cross allowed group accept
                    var uids = definition.CrossAllowedGroups.Select(x => x.GroupId).ToList();
                    if (definition.CrossAllowedGroupsSkipStructure)
                    {
                        foreach (var uid in uids)
                        {
                            // Check if UserApplicationOwnerId is a worker in a group
                            var uaoidIsWorkerInGroup = repository.User.IsWorkerInGroup(companyId, uid, application.OwnerId);
                            // Check if userId is a manager in a group
                            var userIdIsManagerInGroup = repository.User.IsManagerInGroup(companyId, uid, userId);
                            // Check if userId is not owner of application
                            var userIdIsNotUserApplicationOwnerId = userId == application.OwnerId;
                                if (uaoidIsWorkerInGroup && userIdIsManagerInGroup && !userIdIsNotUserApplicationOwnerId)
                                {
                                    return true;
                                }
                        }
                    }
                    else
                    {
                        // Cache
                        var allStructureUsers = cache.GetStructureUsers(companyId);
                        var structure = repository.User.BuildStructure(allStructureUsers);
                        var managers = repository.User.GetCrossAllowedManagerIdsByGroups(structure, userId, uids);

                        // Access is granted only if the user appears among the managers resolved
                        // for the groups.
                        if (managers != null && managers.Contains(userId))
                        {
                            return true;
                        }
                    }
                }
                // Wnioskodawca nie może zaakceptować podania
                if (application.OwnerId == userId) { return false; }

        // Trzeba pobrać strukture użytkownika jeżeli nie została przypisana
        if (ids == null)
        {
          var user = cache.FindUser(userId);
          var structure = repository.User.BuildUserStructure(companyId, user, false, false, false, false);
          // Lista podległych użytkowników zgodnie z strukturą
          ids = structure.GetUserIds(true, true);

          // Sprawdź jeszcze dodatkowo, czy zastępca zatwierdza podanie u osoby której zastępuje
          foreach (var item in structure.UserIdsWhereIamDeputy)
          {
            ids.Add(item);
          }
        }

        // Sprawdzenie czy użytkownik jest przełożonym
        if (ids.Contains(application.AcceptanceUserId)) { return true; }
        break;
      case ApplicationAcceptanceType.Role:
      {
                // Pobranie struktur
                if (application.AcceptanceRoleId == null) { return false; }

        var user = cache.FindUser(userId);
        var userStructure = repository.User.BuildUserStructure(companyId, user, false, false, false, false);
        var roleIds = userStructure.GetRoleIds();

        // Wnioskodawca nie może zaakceptować podania
        if (application.OwnerId == userId)
        {
          // Pobranie upranwienia użytkownika
          var roleAllowanceUserManager = repository.User.GetUserManager(userId, definition.Category.CompanyId);
          var roleAllowanceUserIds = userStructure.GetUserIds(true, true);
          if (roleAllowanceUserManager == null && roleAllowanceUserIds.Count == 0)
          {
            return false;
          }
        }

        // Value is non-null here because of the null check at the top of this case.
        if (roleIds.Contains(application.AcceptanceRoleId!.Value)) { return true; }
        break;
      }
    }

    return false;
  }

  /// <summary>
  /// Cancellation is refused for cancellation requests, settlement requests, accepted ERP
  /// delegations and requests whose acceptor is the owner.
  /// </summary>
  public static bool CancelAccess(UserApplication application, ApplicationBase definition, string userId, bool canApplicationCancelAccepted, bool isAdmin, bool canApplicationCancelAcceptedAll, bool hasAcceptedErpDelegation)
  {
    if (definition.IsCancellationApplication) { return false; } // Nie można anulać anulacji
    if (definition.UseSettlements) { return false; } 
    if (hasAcceptedErpDelegation) { return false; } // Nie można cofnąć wniosku delegacyjnego, jeżeli zatwierdzono go
    if (application.AcceptanceUserId == application.OwnerId) { return false; }

    // Comparison is by date only, so a request starting today is no longer future-dated.
    var dateNow = DateTime.Today;
    var dateAfter = application.StartDate.Date > dateNow; // Wniosek z datą przyszłą

    // Wnioskodawca może anulować (cofnąć) wniosek, jeżeli jeszcze nie został zaakceptowany, lub zakończony
    if (application.OwnerId == userId)
    {
      // Wnioski w trakcie akceptacji (nie zakończone)
      if (application.Status == ApplicationStatus.Nowy || application.Status == ApplicationStatus.Error || application.Status == ApplicationStatus.AkceptacjaPrzelozonego) { return true; }

      // Cancelled or rejected requests are never cancelled again by the owner.
      var complete = application.Status == ApplicationStatus.Anulowany || application.Status == ApplicationStatus.Odrzucony;

      // Wnioski zakończone, z datą przyszłą z uprawnieniami
      if (dateAfter & !complete & canApplicationCancelAccepted) { return true; }
    }

    // Dostęp do metody wyłącznie dla "admina", przełożonego, posiadającego możliwość anulacji wniosków kadrowych
    if ((dateAfter & canApplicationCancelAccepted | isAdmin | canApplicationCancelAcceptedAll) && application.Status == ApplicationStatus.Zaakceptowany) { return true; }

    return false;
  }

  /// <summary>
  /// Deputy acceptance is possible only once, only for New requests with a deputy set, by the
  /// deputy or a deputy admin.
  /// </summary>
  public static bool AcceptDeputyAccess(UserApplication application, ApplicationBase definition, bool canApplicationAcceptDeputyAdmin, string userId)
  {
    if (definition.UseSettlements) { return false; } 
    // Czy wniosek został zaakceptowany wcześniej
    if (application.DeputyAccepted) { return false; }
    // Czy wniosek posiada zastępstwo
    if (string.IsNullOrWhiteSpace(application.DeputyId)) { return false; }
    // Czy wniosek został anulowany
    if (application.Status != ApplicationStatus.Nowy) { return false; }
    // Jeżeli jest administratorem, zakończ
    if (canApplicationAcceptDeputyAdmin) { return true; }
    // Jeżeli dane podanie należy do tej osoby - tylko taka osoba może zaakceptować podanie
    if (application.DeputyId == userId) { return true; }

    return false;
  }

  /// <summary>
  /// Rejection is allowed to anyone who could accept or finally accept; the same definition is
  /// passed as both definitions for the final check.
  /// </summary>
  public static bool Reject(UserApplication application, ApplicationBase definition, ApplicationBase acceptationApplicationDefinition, string userId, bool canApplicationAccept, bool canApplicationAcceptForceAdmin, bool canApplicationAcceptForce, Guid companyId, ICache cache, IRepositoryWrapper repository, ICollection<string> ids = null, string acceptancePersonManager = null)
  {
    return AcceptApplicationAccess(application, definition, userId, canApplicationAccept, companyId, cache, repository, ids) ||
      FinalAcceptApplicationAccess(application, definition, acceptationApplicationDefinition, userId, canApplicationAccept, canApplicationAcceptForceAdmin, canApplicationAcceptForce, companyId, cache, repository, ids, acceptancePersonManager);
  }
}
