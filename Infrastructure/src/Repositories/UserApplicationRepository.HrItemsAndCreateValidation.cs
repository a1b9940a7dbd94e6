/*
 * Creates, edits, rejects and removes HR items on user applications, and checks whether a new
 * application may be created. The two generation methods gather the user ids visible to the
 * application owner and skip users who already have an item for that application in
 * SettlementHrItemCache. For each remaining user they build an item, set its acceptance queue,
 * initial acceptor and acceptor label, save the batch, then reload the cache. Each write method
 * saves through the EF context and then refreshes or removes the matching SettlementHrItemCache
 * entry, which keeps the cache in step with the database. EnsureCanCreateApplication gathers
 * errors from four synchronous checks first and runs the two schedule checks only after all four
 * pass.
 */
#region

using System.Data;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Dto;
using Application.Core.Repositories.Settlement;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.DomainExtensions;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
#endregion

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Role names come from the database and user display names from the user cache on each call.
    /// The generation loops call this once per new item.
    /// </summary>
    private async Task SetAcceptanceStepHrItem(UserApplicationHrItem hrItem)
    {
        var roles = await _context.ApplicationRoles.ToDictionaryAsync(key => key.Id, value => value.Name);
        var users = _cache.GetUsers().ToDictionary(key => key.Id, value => value.DisplayName);
        hrItem.AcceptanceStep = GetAcceptanceStepHrItem(hrItem, roles, users);
    }

    /// <summary>
    /// A role id wins over a user id when both are set. A missing id makes the dictionary indexer
    /// throw KeyNotFoundException. Finished statuses yield null, open statuses yield the acceptor
    /// name, and any other status throws.
    /// </summary>
    private string? GetAcceptanceStepHrItem(UserApplicationHrItem hrItem, IReadOnlyDictionary<int, string> roles, IReadOnlyDictionary<string, string> users)
    {
        string? value
            = hrItem.AcceptanceRoleId.HasValue ? roles[hrItem.AcceptanceRoleId.Value]
            : hrItem.AcceptanceUserId is not null ? users[hrItem.AcceptanceUserId]
            : null;
        return hrItem.Status switch
        {
            UserApplicationHrItemStatus.Rejected or UserApplicationHrItemStatus.Annulled or UserApplicationHrItemStatus.Accepted => null,
            UserApplicationHrItemStatus.New or UserApplicationHrItemStatus.InProgress => value,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Follows the same flow as GenerateDefaultValues with these differences: it reads the
    /// application from the database, requires CompanyId, turns decimal commas into dots, and lets
    /// a matching proposal override Value and set Comments. Example: a card value "7,5" becomes
    /// DefaultValue and Value "7.5". A proposal of "8,0" then sets Value to "8.0" and leaves
    /// DefaultValue at "7.5".
    /// </summary>
    public async Task GenerateDefaultValuesUsingProposals(int userApplicationId, string requestUserId, List<UserApplicationHrItemProposal> proposals)
    {
        // Taken before saving so that the cache reload afterwards selects the rows this call
        // created, through CreatedDate at or after this moment.
        var dateTime = DateTime.Now;
        var application = await _context.UserApplications.FirstOrDefaultAsync(x => x.Id == userApplicationId);
        // If no application has this id, the null-forgiving dereference throws
        // NullReferenceException here.
        var definition = _applicationCache.Find(application!.ApplicationId);
        ArgumentNullException.ThrowIfNull(application.CompanyId);
        // Only Hours-type definitions with at least one HR item are accepted. Only the first HR
        // item definition drives SettlementModule, the HR component and the default-value flag.
        if (definition.ApplicationHrItemType != ApplicationHrItemType.Hours)
            throw new Exception("Invalid configuration");
        if (definition.HrItems.Count == 0)
            throw new Exception("Invalid configuration");
        var hrItem = definition.HrItems.First();
        // Users who already have an item for this application in the cache are skipped, so a
        // repeated call adds only the missing users.
        var itemsFromCache = SettlementHrItemCache.GetCache().Where(c => c.UserApplicationId == userApplicationId).ToList();
        var sender = _cache.Find(application.OwnerId);
        var idCompany = application.CompanyId;
        // By default the candidates come from the owner's user structure. An owner holding
        // CanStructureAndContactAdminView in the company gets every structure user of that company
        // instead.
        var usersIds = _userRepository.BuildUserStructure(idCompany, sender, false, false, true, false).GetUserIds();
        if (sender.InRole(idCompany, _cache, AuthRoles.CanStructureAndContactAdminView, true))
        {
            usersIds = _cache.GetStructureUsers(idCompany).Select(c => c.Id).ToList();
        }
        var addedItems = new List<UserApplicationHrItem>();
        foreach (var userId in usersIds)
        {
            if (!itemsFromCache.Any(c => c.UserId == userId))
            {
                var proposal = proposals.FirstOrDefault(f => f.UserId == userId);

                var item = new UserApplicationHrItem(idCompany, application.GroupId)
                {
                    UserId = userId,
                    SettlementModule = hrItem.SettlementModule,
                    UserApplicationId = userApplicationId
                };
                // The order is required. SetAcceptanceInitialPathHrItem reads the queue set here,
                // and SetAcceptanceStepHrItem reads the AcceptanceRoleId or AcceptanceUserId that
                // the path sets.
                item.SetAcceptanceQueue(definition);
                SetAcceptanceInitialPathHrItem(item, definition, requestUserId);
                await SetAcceptanceStepHrItem(item);

                // The lookup runs even when SetDefaultValue is false. A user id missing from the
                // cache throws because of the null-forgiving operator.
                var valueOfUser = _cache.Find(userId)!.GetLastElementValueByHrElementId(idCompany, hrItem.HrComponentId)?.Replace(',', '.');
                if (hrItem.SetDefaultValue)
                {
                    item.DefaultValue = valueOfUser;
                    item.Value = valueOfUser;
                }
                
                // A proposal replaces any default Value. A proposal whose Value is null clears
                // Value, while DefaultValue keeps the card value.
                if(proposal != null)
                {
                    item.Value = proposal.Value?.Replace(',', '.');
                    item.Comments = proposal.Comments;
                }
                
                addedItems.Add(item);
            }
        }
        // All new items are added and saved in one batch. With no missing users, an empty batch is
        // saved and the reload finds nothing new.
        await _context.UserApplicationHrItems.AddRangeAsync(addedItems);
        await _context.SaveChangesAsync();
        await SettlementHrItemCache.LoadByCondition(item => item.CreatedDate >= dateTime, _context);
    }

    public async Task GenerateDefaultValues(int userApplicationId, string requestUserId)
    {
        var dateTime = DateTime.Now;
        // Reads the application from the user application cache, not the database. Unlike the
        // proposal variant, it does not check CompanyId and leaves decimal commas as they are.
        var application = _userApplicationCache.Find(userApplicationId);
        var definition = _applicationCache.Find(application!.ApplicationId);
        if (definition.ApplicationHrItemType != ApplicationHrItemType.Hours)
            throw new Exception("Invalid configuration");
        if (definition.HrItems.Count == 0)
            throw new Exception("Invalid configuration");
        var hrItem = definition.HrItems.First();
        var itemsFromCache = SettlementHrItemCache.GetCache().Where(c => c.UserApplicationId == userApplicationId).ToList();
        var sender = _cache.Find(application.OwnerId);
        var idCompany = application.CompanyId;
        var usersIds = _userRepository.BuildUserStructure(idCompany, sender, false, false, true, false).GetUserIds();
        if (sender.InRole(idCompany, _cache, AuthRoles.CanStructureAndContactAdminView, true))
        {
            usersIds = _cache.GetStructureUsers(idCompany).Select(c => c.Id).ToList();
        }
        var addedItems = new List<UserApplicationHrItem>();
        foreach (var userId in usersIds)
        {
            if (!itemsFromCache.Any(c => c.UserId == userId))
            {
                var item = new UserApplicationHrItem(idCompany, application.GroupId)
                {
                    UserId = userId,
                    SettlementModule = hrItem.SettlementModule,
                    UserApplicationId = userApplicationId
                };
                item.SetAcceptanceQueue(definition);
                SetAcceptanceInitialPathHrItem(item, definition, requestUserId);

                await SetAcceptanceStepHrItem(item);
                if (hrItem.SetDefaultValue)
                {
                    var valueOfUser = _cache.Find(userId)!.GetLastElementValueByHrElementId(idCompany, hrItem.HrComponentId);
                    item.DefaultValue = valueOfUser;
                    item.Value = valueOfUser;
                }

                addedItems.Add(item);
            }
        }
        await _context.UserApplicationHrItems.AddRangeAsync(addedItems);
        await _context.SaveChangesAsync();
        await SettlementHrItemCache.LoadByCondition(item => item.CreatedDate >= dateTime, _context);
    }

    /// <summary>
    /// Picks the first acceptor from the queue type. Any type not listed leaves both acceptor
    /// fields unset, so the acceptor label ends up null.
    /// </summary>
    private void SetAcceptanceInitialPathHrItem(UserApplicationHrItem hrItem, ApplicationBase definition, string requestUser)
    {
        var acceptanceQueue = AcceptanceHelper.GetAcceptanceType<UserApplicationHrItemAcceptanceQueue>(hrItem.AcceptanceQueue);
        switch (acceptanceQueue.Type)
        {
            // The item owner's manager accepts. If that manager is the requester, acceptance moves
            // up to the requester's own manager, so the requester is not their own acceptor.
            case ApplicationAcceptanceType.Structure:
                {
                    hrItem.AcceptanceUserId = GetUserManager(hrItem.UserId, hrItem.CompanyId);
                    if (requestUser == hrItem.AcceptanceUserId)
                    {
                        hrItem.AcceptanceUserId = GetUserManager(requestUser, hrItem.CompanyId);
                    }

                    break;
                }
            case ApplicationAcceptanceType.Role:
                // Uses the role path with the lowest Order whose role belongs to the item's
                // company, and throws when none is configured.
                var additionalRolePath = definition.AdditionalAcceptanceRolePath.Where(c => c.Role.CompanyId == hrItem.CompanyId).OrderBy(c => c.Order).FirstOrDefault() ?? throw new Exception("Nie skonfigurowano roli na wniosku");
                hrItem.AcceptanceRoleId = additionalRolePath.RoleId;
                break;
            // The item is accepted at once, with a history entry recorded under the item owner.
            // ErpStatus is set only for Hours definitions that have HR items.
            case ApplicationAcceptanceType.None:
                hrItem.Status = UserApplicationHrItemStatus.Accepted;
                if (definition.HrItems.Count > 0 && definition.ApplicationHrItemType == ApplicationHrItemType.Hours)
                {
                    hrItem.ErpStatus = ErpStatus.Wyslany;
                }

                hrItem.Acceptances.Add(new UserApplicationHrItemAcceptanceHistory { DateTime = DateTime.Now, UserId = hrItem.UserId, Status = UserApplicationHrItemStatus.Accepted, Note = string.Empty });
                break;
            // The item's own user is the acceptor.
            case ApplicationAcceptanceType.Self:
                hrItem.AcceptanceUserId = hrItem.UserId;
                break;
        }
    }

    /// <summary>
    /// Only New items can be rejected. InProgress or finished items throw.
    /// </summary>
    public async Task RejectHrItemAsync(int id)
    {
        var hrItem = await FindHrItem(id);
        if (hrItem.Status != UserApplicationHrItemStatus.New)
            throw new Exception("Invalid HR item status");
        hrItem.Status = UserApplicationHrItemStatus.Rejected;
        await _context.SaveChangesAsync();
        await SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context);
    }

    /// <summary>
    /// The cache entry is removed only after the database delete succeeds.
    /// </summary>
    public async Task RemoveHrItem(int id)
    {
        var item = await FindHrItem(id);
        _context.UserApplicationHrItems.Remove(item);
        await _context.SaveChangesAsync();
        await SettlementHrItemCache.RemoveFromCache(id);
    }

    /// <summary>
    /// The previous Value is kept before mapping so that the change history records the before and
    /// after values.
    /// </summary>
    public async Task UpdateHrItemAsync(int id, string userId, UserApplicationHrItemUpdateModel itemDto)
    {
        var hrItem = await FindHrItem(id);
        var valueBefore = hrItem.Value;
        _mapper.Map(itemDto, hrItem);
        hrItem.AddChangeHistory(valueBefore, userId);
        await _context.SaveChangesAsync();
        await SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context);
    }

    /// <summary>
    /// CompanyId is taken from the application and overwrites whatever the mapped DTO held. The id
    /// used for the cache reload and the return value is read after SaveChangesAsync, once EF has
    /// filled in the generated key.
    /// </summary>
    public async Task<int> CreateHrItemAsync(int applicationId, UserApplicationHrItemDto itemDto, string requestUserId)
    {
        var userApplication = _userApplicationCache.Find(applicationId);
        var applicationBase = _applicationCache.Find(userApplication!.ApplicationId);
        var hrItem = itemDto.MapToDomain();

        hrItem.UserApplicationId = applicationId;
        hrItem.CompanyId = userApplication.CompanyId;
        hrItem.SetAcceptanceQueue(applicationBase);

        SetAcceptanceInitialPathHrItem(hrItem, applicationBase, requestUserId);
        await SetAcceptanceStepHrItem(hrItem);
        await _context.UserApplicationHrItems.AddAsync(hrItem);
        await _context.SaveChangesAsync();
        await SettlementHrItemCache.LoadByCondition(c => c.Id == hrItem.Id, _context);
        return hrItem.Id;
    }

    /// <summary>
    /// With includeRelations, FirstAsync throws InvalidOperationException when the id is missing.
    /// Without it, FindAsync may return an already tracked entity without a query and throws
    /// NoNullAllowedException when nothing is found.
    /// </summary>
    private async Task<UserApplicationHrItem> FindHrItem(int id, bool includeRelations = false)
    {
        if (includeRelations)
        {
            return await _context.UserApplicationHrItems
                .Include(c => c.AcceptanceQueue)
                .FirstAsync(c => c.Id == id);
        }

        return await _context.UserApplicationHrItems.FindAsync(id) ?? throw new NoNullAllowedException();
    }

    public ICacheService<UserApplication, UserApplicationCacheModel> UserApplicationCache 
        { get => _userApplicationCache; }

    public ICacheService<Domain.Application, ApplicationBase> ApplicationCache 
        {  get => _applicationCache; }

    /// <summary>
    /// Returns true only when the definition hides the balance and the requester is the
    /// application's deputy.
    /// </summary>
    public bool HideBalanceFromDeputy(int id, string requestedUserId)
    {
        var userApplication = _userApplicationCache.Find(id);
        var definition = _applicationCache.Find(userApplication!.ApplicationId);
        return definition.HideBalanceFromDeputy && userApplication.DeputyId == requestedUserId;
    }

    /// <summary>
    /// A null id returns false without any lookup.
    /// </summary>
    public bool HideAttachmentFromDeputy(int? id, string requestedUserId)
    {
        if (!id.HasValue)
            return false;
        var userApplication = _userApplicationCache.Find(id);
        var definition = _applicationCache.Find(userApplication!.ApplicationId);
        return definition.HideAttachmentFromDeputy && userApplication.DeputyId == requestedUserId;
    }

    /// <summary>
    /// All four checks in the array run eagerly, and every error from the failed ones is returned
    /// together. The schedule checks run only if all four pass. The success value carries
    /// InsideScheduleYesterday from the outside-schedule check.
    /// </summary>
    public async Task<Result<EnsureCanCreateApplicationResult>> EnsureCanCreateApplication(
        int definitionId,
        string userId,
        string? deputyId,
        Guid companyId,
        DateTime dateStart,
        DateTime dateEnd,
        DateTime? timeStart,
        DateTime? timeEnd)
    {
        var failedResults = new[]
        {
            ApplicationOfChildcareValidationResult(definitionId, userId, dateStart),
            ConflictValidationResult(definitionId, userId, companyId, dateStart, dateEnd, timeStart, timeEnd),
            DeputyAbsentValidationResult(definitionId, deputyId, companyId, dateStart, dateEnd, timeStart, timeEnd),
            NextYearBalanceZeroValidationResult(definitionId, userId, dateStart, companyId),
        };
        if (failedResults.Any(x => x.Failed))
        {
            return Result.Failure(
                failedResults
                    .Where(x => x.Failed)
                    .SelectMany(x => x.Errors));
        }

        var hoursOutsideScheduleResult = await ThrowIfHoursOutsideSchedule(definitionId, userId, companyId, dateStart, timeStart, timeEnd);
        if (hoursOutsideScheduleResult.Failed)
        {
            // Returned unchanged, so its errors reach the caller.
            return hoursOutsideScheduleResult;
        }

        var hoursInsideScheduleResult = await ThrowIfHoursInsideSchedule(definitionId, userId, companyId, dateStart, timeStart, timeEnd);
        if (hoursInsideScheduleResult.Failed)
        {
            // The explicit cast converts the non-generic failure into the generic result type this
            // method returns.
            return (FailedResult)hoursInsideScheduleResult;
        }
        return Result.Success(new EnsureCanCreateApplicationResult(hoursOutsideScheduleResult.Value.InsideScheduleYesterday));
    }

    /// <summary>
    /// Fails only under all of these conditions: the user and definition exist, the definition has
    /// a balance element and DisableForNextYear is set, dateStart lies in a later year than today,
    /// and the balance on that year's first day equals the balance on the day before. Example: a
    /// start in year Y+1 compares the balances of the first day of Y+1 and the last day of Y. Equal
    /// values mean the new year's balance data is not yet on the user's card.
    /// </summary>
    private Result NextYearBalanceZeroValidationResult(int definitionId, string userId, DateTime dateStart, Guid companyId)
    {
        var result = Result.Success();
        
        var definition = _applicationCache.Find(definitionId);
        var user = _cache.FindUser(userId);
        if (user is null)
            return result;
        if (definition is null)
            return result;
        if (definition.VacationBalanceId is null)
            return result;
        if (!definition.DisableForNextYear)
            return result;
        if (dateStart.Year <= DateTime.Today.Year)
            return result;
        
        var firstDayOfYear = dateStart.GetFirstDayOfYear();
        var dayBeforeFirstDayOfYear = firstDayOfYear.AddDays(-1);
        user.GetElementValue(companyId, firstDayOfYear, definition.VacationBalanceId, definition.VacationBalanceParentId, out var value, out _);
        user.GetElementValue(companyId, dayBeforeFirstDayOfYear, definition.VacationBalanceId, definition.VacationBalanceParentId, out var valueDayBefore, out _);

        if (value == valueDayBefore)
        {
            return Result.Failure(["Nie można złożyć wniosku na następny rok ze względu na brak dostępnych danych bilansu użytkownika. Prosimy uzupełnić dane kartotekowe przed kontynuacją procesu składania wniosku na wskazany okres."]);
        }

        return result;
    }
    /// <summary>
    /// Passes when no times are given, or when the definition does not restrict hours to schedules.
    /// Otherwise it fails only when today has both schedule bounds, the request does not fit inside
    /// them, and it does not fit inside yesterday's schedule either.
    /// </summary>
    private async Task<Result<EnsureCanCreateApplicationResult>> ThrowIfHoursOutsideSchedule(
        int definitionId,
        string userId,
        Guid companyId,
        DateTime dateStart,
        DateTime? timeStart,
        DateTime? timeEnd)
    {
        var success = Result.Success(new EnsureCanCreateApplicationResult(null));

        if (!timeStart.HasValue || !timeEnd.HasValue)
        {
            return success;
        }

        var definition = _applicationCache.Find(definitionId);
        if (!definition.AllowHoursOnlyInsideSchedules)
        {
            return success;
        }

        var date = dateStart.Date;
        var yesterdaySchedule = await _calendarDayService.Get(date.AddDays(-1), userId, companyId);
        var todaySchedule = await _calendarDayService.Get(date, userId, companyId);

        // Lifted comparisons on nullable DateTime give false when a bound is null, so a missing
        // yesterday schedule bound never counts as a fit. Example: yesterday's schedule runs from
        // 22:00 to 06:00 and the request is 01:00 to 03:00 on the next day. That fits yesterday's
        // schedule, so the check passes with InsideScheduleYesterday true.
        var yesterdayIsOutsideScheduleYesterdayEnd = yesterdaySchedule.ScheduleStart <= timeStart && yesterdaySchedule.ScheduleEnd >= timeEnd;

        if (
            todaySchedule.ScheduleStart.HasValue &&
            todaySchedule.ScheduleEnd.HasValue &&
            !(todaySchedule.ScheduleStart.Value <= timeStart &&
            todaySchedule.ScheduleEnd.Value >= timeEnd)
            &&
            !yesterdayIsOutsideScheduleYesterdayEnd)
        {
            return Result.Failure("Nie można dodać godziny spoza harmonogramu");
        }
        return Result<EnsureCanCreateApplicationResult>.Success(new EnsureCanCreateApplicationResult(yesterdayIsOutsideScheduleYesterdayEnd));
    }

    /// <summary>
    /// Applies only when the definition restricts hours to outside schedules and both times are
    /// given. It fails when the requested hours overlap today's or yesterday's schedule.
    /// </summary>
    private async Task<Result> ThrowIfHoursInsideSchedule(
        int definitionId,
        string userId,
        Guid companyId,
        DateTime dateStart,
        DateTime? timeStart,
        DateTime? timeEnd)
    {
        var success = Result.Success();

        if (!timeStart.HasValue || !timeEnd.HasValue)
        {
            return success;
        }

        var definition = _applicationCache.Find(definitionId);
        if (!definition.AllowHoursOnlyOutsideSchedules)
        {
            return success;
        }

        var date = dateStart.Date;

        var yesterdaySchedule = await _calendarDayService.Get(date.AddDays(-1), userId, companyId);
        var todaySchedule = await _calendarDayService.Get(dateStart.Date, userId, companyId);

        var failedValue = Result.Failure("Nie można dodać godziny wewnątrz harmonogramu");
        // With no schedule for today, the request passes without yesterday's schedule being
        // checked.
        if (todaySchedule is null)
            return success;
        if (todaySchedule.OverlapsWith(timeStart, timeEnd) || yesterdaySchedule.OverlapsWith(timeStart, timeEnd))
        {
            return failedValue;
        }
        return success;
    }
}
