/*
 * Answers user queries by combining the in-memory user cache, the HR component cache, the group
 * cache and the database context. Scalar lookups such as manager, daily norm, balance, card owner
 * and user details mostly read cached users and fall back to small projected EF queries. The core
 * is BuildUserStructure. It arranges a company's structure users into manager trees and collects
 * one user's subordinates, roles and groups. It then adds users, roles and groups reached through
 * active replacements. The visibility methods layer permission checks on top of that structure,
 * and GetAvailableUsersGroups also builds a group tree with availability flags.
 */
using Domain.ApplicationModel;
using System.Diagnostics.CodeAnalysis;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.BackgroundTasks;
using Application.Core.Configuration;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Group;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.HrComponent;
using Application.CaApplication.Imports;
using Application.CaInfrastructure.Common;
using Application.DomainExtensions;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Infrastructure.Repositories;

internal sealed class UserRepository : IUserRepository
{
    /// <summary>
    /// Default norm used whenever a company has no norm element or a user's value cannot be read.
    /// CalculateBalance compares scheduled hours against a norm, and cached values act as a
    /// multiplier of this one.
    /// </summary>
    private readonly double _defaultDailyNorm = 8;
    private readonly ICache _cache;
    private readonly IAppDbContext _context;
    private readonly ICacheManager _cacheManager;
    private readonly ICalendarDayService _calendarDayService;
    private readonly ICurrentUserService _currentUserService;
    private readonly IMapper _mapper;
    private readonly ICacheService<global::Domain.Group, GroupCacheModel> _groupCacheService;
    /// <summary>
    /// Parsed once at construction. Avatar links use only its scheme, host and port, so any path in
    /// the configured value is ignored.
    /// </summary>
    private readonly Uri _apiUriBuilder;

    public UserRepository(ICache cache,
        IAppDbContext context,
        ICacheManager cacheManager,
        ICalendarDayService calendarDayService,
        ICurrentUserService currentUserService,
        IMapper mapper,
        ICacheService<Domain.Group, GroupCacheModel> groupCacheService,
        IOptions<BackgroundTaskOptions> backgroundTaskOptions
        )
    {
        _cache = cache;
        _context = context;
        _cacheManager = cacheManager;
        _calendarDayService = calendarDayService;
        _currentUserService = currentUserService;
        _mapper = mapper;
        _groupCacheService = groupCacheService;
        // new Uri throws if the configured value is null or cannot be parsed as a URI, so a bad
        // option fails when the repository is created rather than on the first avatar request.
        _apiUriBuilder = new Uri(
            backgroundTaskOptions.Value.EPracownikApiPath);
    }
    
    /// <summary>
    /// Exposes the same cache instance this repository reads from.
    /// </summary>
    public ICache UserCache => _cache;

    /// <summary>
    /// Returns the Id of the account whose UserName is exactly "importer". Projecting to Id and
    /// UserName keeps the query from loading the full entity. FirstAsync throws
    /// InvalidOperationException when no such account exists, so that account must be present.
    /// </summary>
    public async Task<string> GetImporterId()
    {
        var result = await _context.Users
            .Select(c => new
            {
                c.Id,
                c.UserName
            })
            .FirstAsync(c => c.UserName == "importer");


        return result.Id;
    }

    /// <summary>
    /// Reads the manager from the cached user's link to the given company. A blank id, a user with
    /// no link to companyId, or a blank ManagerId all give null, so callers get a real id or null
    /// and never whitespace.
    /// </summary>
    public string GetUserManager(string userId, Guid companyId)
    {
        if(string.IsNullOrWhiteSpace(userId))
        {
            return null;
        }
        // The cache result is dereferenced directly, so a non-blank id must name a cached user.
        var user = _cache.Find(userId);
        var applicationUserCompany = user.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);
        if(applicationUserCompany is null)
        {
            return null;
        }

        if(string.IsNullOrWhiteSpace(applicationUserCompany.ManagerId))
        {
            return null;
        }

        return applicationUserCompany.ManagerId;
    }

    /// <summary>
    /// Finds which HR element holds the company's daily norm, projecting only the three needed
    /// columns. An unknown company, or one without DailyNormId, yields an empty pair that the
    /// callers below treat as no configured element.
    /// </summary>
    private async Task<ElementParentPair> GetDailyNormConfig(Guid companyId)
    {
        var companyDetails = await _context.Companies
            .Select(company => new
            {
                company.Id,
                company.DailyNormId,
                company.DailyNormParentId
            })
            .FirstOrDefaultAsync(arg => arg.Id == companyId);
        
        if(companyDetails == null || !companyDetails.DailyNormId.HasValue)
        {
            return new ElementParentPair();
        }

        return new ElementParentPair
        {
            ElementId = companyDetails.DailyNormId.Value,
            ElementParentId = companyDetails.DailyNormParentId
        };
    }

    /// <summary>
    /// Computes the daily norm for one user and day. The company's norm element is read from the
    /// database, then the user's value for that element comes from the cache. Companies without a
    /// norm element get the default without touching the user cache.
    /// </summary>
    public async Task<double> GetDailyNorm(string userId, DateTime day, Guid companyId)
    {
        var element = await GetDailyNormConfig( companyId);
        
        if(element.ElementId == 0)
        {
            return _defaultDailyNorm;
        }

        return GetDailyNormFromCache(userId, day, companyId, element);
    }

    /// <summary>
    /// The cached text value is a multiplier of the default: "1" gives 8 and "0.5" gives 4. A blank
    /// value, or one that TryGetDouble cannot parse, falls back to 8. Only the date part of day is
    /// passed on, so the time of day does not matter.
    /// </summary>
    private double GetDailyNormFromCache(string userId, DateTime day, Guid companyId, ElementParentPair element)
    {
        if(element.ElementId == 0)
        {
            return _defaultDailyNorm;
        }
        var userFound = _cache.Find(userId);
        var value = userFound.GetElementValueByHrElementId(companyId, day.Date, element.ElementId, element.ElementParentId, out _, out _);
        
        if(!string.IsNullOrWhiteSpace(value) && value.TryGetDouble(out var res))
        {
            return res * _defaultDailyNorm;
        }

        return _defaultDailyNorm;
    }

    /// <summary>
    /// Sums a balance in days over the inclusive range startDate..endDate. Each scheduled day adds
    /// its scheduled hours divided by dailyNorm, so 6 h with norm 8 adds 0.75. A day with no
    /// calendar entry or no scheduled time adds 1 for CalendarDay and 0 for any other type.
    /// Example: Mon–Sun with 8 h on weekdays and norm 8 gives 5, or 7 for CalendarDay.
    /// </summary>
    public async Task<double> CalculateBalance(string userId, Guid companyId, ApplicationCalculationType calculationType, DateTime startDate, DateTime endDate, double dailyNorm = 8)
    {
        double balance = 0;

        // Truncating both ends to dates lets the per-day equality match calendar days and makes
        // the loop step over whole days.
        startDate = startDate.Date;
        endDate = endDate.Date;

        // A reversed range collapses to the single end date instead of returning zero.
        if (startDate > endDate)
        {
            startDate = endDate;
        }

        // All days in the range are loaded in one call and then matched in memory day by day.
        var loaded = await _calendarDayService.GetList(startDate, endDate, userId, companyId);

        while (startDate <= endDate)
        {
            var value = loaded.FirstOrDefault(c => c.Day == startDate);

            // A missing entry and an entry with zero scheduled ticks are treated alike.
            if(value is null || value.ScheduleWorkHoursTicks == 0)
            {
                if(calculationType == ApplicationCalculationType.CalendarDay)
                {
                    balance += 1;
                }
                startDate = startDate.AddDays(1);
                continue;
            }
            
            var add = TimeSpan.FromTicks(value.ScheduleWorkHoursTicks);
            
            // Fractional days are kept: 10 scheduled hours with norm 8 add 1.25.
            balance += add.TotalHours / dailyNorm;
            startDate = startDate.AddDays(1);
        }

        return balance;
    }

    /// <summary>
    /// Users without a photo get null, and no URL is built for them.
    /// </summary>
    private string LoadAvatar(string userId, bool userHasPhoto)
    {
        if(!userHasPhoto)
        {
            return null;
        }

        
        var path = "api/applicationUser/photo/" + userId;
        
        // UriBuilder takes only the scheme, host and port of the configured URI and replaces its
        // path, so any base path in the option is dropped and the result ends in
        // /api/applicationUser/photo/ followed by the id.
        var result = new UriBuilder(
            _apiUriBuilder.Scheme,
            _apiUriBuilder.Host,
            _apiUriBuilder.Port,
            path);

        return result.Uri.ToString();
    }

    /// <summary>
    /// Finds the user who currently holds a card number. Card component models are matched by name,
    /// ignoring case, with no company filter, so models of every company are searched. A null
    /// element name falls back to the standard card element name.
    /// </summary>
    public async Task<ApplicationUser> GetUserByCardAsync(string cardId, string cardElementName = default)
    {
        cardElementName ??= Constants.HrElements.UserCardElementName();
        var hrModels = _cacheManager.HrComponentCache
            .GetCache()
            .Where(c => c.Name.Equals(cardElementName, StringComparison.OrdinalIgnoreCase))
            .ToList();

        // With no matching card component, no owner can be found.
        if (hrModels.Count == 0)
        {
            return null;
        }

        var ids = hrModels.Select(c => c.Id).ToList();

        // Local time is captured once, so the whole translated query is compared against a single
        // instant.
        var dateTime = DateTime.Now;

        // A value is active when its start is missing or not after now, and its end is missing or
        // not before now. Both bounds are inclusive. Example: a card that ended yesterday is
        // ignored, while one with no dates at all matches.
        var itemIds = await _context.HrComponentUserValue
            .Select(c => new
            {
                c.Value,
                c.StartDate,
                c.EndDate,
                c.HrComponentUser.HrComponentModelId,
                c.HrComponentUser.ApplicationUserId
            })
            .Where(c => ids.Contains(c.HrComponentModelId) && c.Value == cardId)
            .Where(c => c.EndDate == null && (!c.StartDate.HasValue || c.StartDate <= dateTime) ||
                        ((c.StartDate <= dateTime || !c.StartDate.HasValue) && c.EndDate >= dateTime))
            .Select(c => c.ApplicationUserId)
            .ToListAsync();

        // Exactly one row must match. No row returns null. So does more than one row, whether two
        // users share the card or one user has two active rows for it, because the ids are not
        // deduplicated.
        if (itemIds.Count != 1)
        {
            return null;
        }

        return _cache.Find(itemIds[0]);
    }
    
    /// <summary>
    /// Lists the card assignments of the company's card component with their validity ranges. Open
    /// ends become DateTime.MinValue and DateTime.MaxValue, so ranges can be compared without null
    /// checks.
    /// </summary>
    public async Task<List<UserWorkTimeCard>> GetUserCards(ICollection<string> cardIds, Guid companyId)
    {
        var hrModel = _cacheManager.HrComponentCache.GetCache()
            .FirstOrDefault(c => c.Name.Equals(Constants.HrElements.UserCardElementName(), StringComparison.OrdinalIgnoreCase) && c.CompanyId == companyId);

        if (hrModel == null) 
        {
            // A company without a card component yields an empty list.
            return [];
        }

        var query = _context.HrComponentUserValue.AsQueryable()
            .Where(c => c.HrComponentUser.HrComponentModelId == hrModel.Id);

        // Below 2,000 ids the card filter is sent to the database. At 2,000 or more no card filter
        // is applied, and every assignment of the component is returned for the caller to match.
        if(cardIds.Count < 2_000)
        {
            query = query.Where(c => cardIds.Contains(c.Value));
        }

        var result = await query.Select(c => new UserWorkTimeCard
        {
            CardId = c.Value,
            StartDate = c.StartDate ?? DateTime.MinValue,
            EndDate = c.EndDate ?? DateTime.MaxValue,
            UserId = c.HrComponentUser.ApplicationUserId
        })
        .ToListAsync();

        return result;
    }
    /// <summary>
    /// Resolves owners for a batch of background work-time models. The whole batch must share one
    /// runtime type, and that type picks the strategy. Email models match cached users by e-mail,
    /// and card models go through the card HR component in the same way as the overload above.
    /// </summary>
    public async Task<List<UserWorkTimeCard>> GetUserCards(ICollection<IBackgroundWorkTimeModel> models, Guid companyId)
    {
        // An empty batch returns early, before First could throw.
        if (models.Count == 0)
        {
            return [];
        }

        if (models.Count > 0)
        {
            var distinctTypes = models
                .Select(x => x.GetType())
                .Distinct()
                .Count();

            if (distinctTypes > 1)
            {
                throw new InvalidOperationException("All models must be of the same type");
            }
        }

        switch (models.First())
        {
            // Email models are joined in memory with the company's cached users on
            // NormalizedEmail, ignoring case. Unmatched models drop out, and an address shared by
            // several users yields one row for each. Rows are unbounded in time and are cast to
            // the base type so both branches return the same list type.
            case BackgroundWorkTimeEmailModel:
                {
                    var users = _cache.GetUsersByCompany(companyId);
                    return models
                        .Join(users, 
                        m => m.CardId, 
                        u => u.NormalizedEmail, 
                        (m, u) => new UserWorkTimeEmail()
                        {
                            CardId = m.CardId,
                            StartDate = DateTime.MinValue,
                            EndDate = DateTime.MaxValue,
                            UserId = u.Id,
                        }, 
                        StringComparer.InvariantCultureIgnoreCase)
                        .Cast<UserWorkTimeCard>()
                        .ToList();
                }
            case BackgroundWorkTimeDbRowModel:
            case BackgroundWorkTimeModel:
                {
                    var hrModel = _cacheManager.HrComponentCache.GetCache()
                        .FirstOrDefault(c => c.Name.Equals(Constants.HrElements.UserCardElementName(), StringComparison.OrdinalIgnoreCase) &&
                        c.CompanyId == companyId);

                    if (hrModel == null)
                    {
                        return [];
                    }

                    var query = _context.HrComponentUserValue.AsQueryable()
                        .Where(c => c.HrComponentUser.HrComponentModelId == hrModel.Id);

                    // Same size rule as the other overload: with 2,000 or more models, every
                    // assignment of the component is loaded.
                    if (models.Count < 2_000)
                    {
                        query = query.Where(c => models.Select(m => m.CardId).Contains(c.Value));
                    }

                    return await query.Select(c => new UserWorkTimeCard
                    {
                        CardId = c.Value,
                        StartDate = c.StartDate ?? DateTime.MinValue,
                        EndDate = c.EndDate ?? DateTime.MaxValue,
                        UserId = c.HrComponentUser.ApplicationUserId
                    }).ToListAsync();
                }
            // Any other model type is rejected with an exception.
            default:
                throw new ArgumentOutOfRangeException("model");
        }
    }

    /// <summary>
    /// Builds a display summary of a cached user for one company. Blank ids and ids missing from
    /// the cache return default. Position is read through the optional element ids at dateTime, or
    /// at today when no date is given.
    /// </summary>
    public UserDetails GetUserDetails(string uid, Guid companyId, DateTime? dateTime = null, bool skipAvatar = false, int? positionId = null, int? positionParentId = null)
    {
        if (string.IsNullOrWhiteSpace(uid))
        {
            return default;
        }
        
        var user = FindFromCache(uid);

        if (user is null)
        {
            return default;
        }
        
        var position = user.GetElementValue(companyId, dateTime ?? DateTime.Today, positionId, positionParentId, out _, out _);
        var department = user.GetDepartment(companyId);
        
        // The card component id is null when the company has no card component, and TryGetHrValue
        // then receives that null id.
        var cardId = _cacheManager.HrComponentCache.GetCache()
            .FirstOrDefault(c => c.Name.Equals(Constants.HrElements.UserCardElementName(), StringComparison.OrdinalIgnoreCase) &&
            c.CompanyId == companyId)?.Id;
        var card = user.TryGetHrValue(companyId, cardId, null);

        // Email comes from the company link and is null when the user has no link to companyId.
        // With skipAvatar the avatar URL is not built at all.
        var result = new UserDetails
        {
            Id = user.Id,
            DisplayName = user.DisplayName,
            GoogleId = user.GoogleId,
            FacebookId = user.FacebookId,
            Email = user.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId)?.Email,
            Avatar = skipAvatar ? null : LoadAvatar(user.Id, user.HasPhoto),
            Department = department,
            Position = position,
            Card = card,
            IsWorkTimeValidationEnabled = user.InRole(companyId, _cache, AuthRoles.CanCalendarWorkTimeCheckSchedule, true)
        };

        return result;
    }

    /// <summary>
    /// Blank ids return null without touching the cache.
    /// </summary>
    public ApplicationUser FindFromCache(string id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            return null;
        }

        var user = _cache.FindUser(id);

        return user;
    }

    /// <summary>
    /// False when the cache or its user list is missing, or when the list is empty.
    /// </summary>
    public bool HasUsers()
    {
        return _cache?.Users is not null && _cache.Users.Any();
    }

    /// <summary>
    /// True when userB is among the ids of userA's structure, or when the two ids are equal. The
    /// structure is still built when they are equal.
    /// </summary>
    public bool IncludeUserInsideStructure(Guid companyId, string userA, string userB, bool skipHrDataRestriction = true)
    {
        var user = _cache.Find(userA);

        return BuildUserStructure(companyId, user).GetUserIds(true, skipHrDataRestriction).Contains(userB) || userA == userB;
    }

    /// <summary>
    /// Returns the ids userId may see in the company. Users with the all-users or the
    /// structure-and-contact admin permission see every company user. Everyone else gets their own
    /// structure with groups included.
    /// </summary>
    public HashSet<string> GetUserIdsByStructure(Guid companyId, string userId)
    {
        var users = _cache.GetStructureUsers(companyId);

        // With no structure users nothing is visible, even for administrators.
        if (users is null || users.Count == 0)
        {
            return new HashSet<string>(0);
        }

        var findUser = FindFromCache(userId);
        
        var companyGuidText = companyId.ToString();
        
        // FindFromCache returns null for blank or unknown ids, so userId must name a cached user
        // here.
        var hasAllUserPermission = findUser!.CanLoadAllUsers(companyGuidText, _cache);
        var hasAdminUserPermission = findUser.CanStructureAndContactAdminView(companyGuidText, _cache);

        if (hasAllUserPermission || hasAdminUserPermission)
        {
            return _cache
                .GetUsersByCompany(companyId)
                .Select(x => x.Id)
                .ToHashSet();
        }

        return BuildUserStructure(companyId, findUser, includeStructureGroups: true).GetUserIdsHashSet(false, true);
    }
    
    /// <summary>
    /// Looks the user up in the cache and delegates to the overload below.
    /// </summary>
    public UserStructure BuildUserStructure(Guid companyId, string userId, bool includeStructureRoles = false, bool includeStructureGroups = false, bool skipDisabled = false, bool skipDeputies = false)
    {
        var user = _cache.Find(userId);
        return BuildUserStructure(companyId, user, includeStructureRoles, includeStructureGroups, skipDisabled, skipDeputies);
    }

    /// <summary>
    /// Builds the company hierarchy as seen by one user. Own subordinates come from the manager
    /// tree, and their roles and groups are added only on request, marked Base. Unless skipDeputies
    /// is set, each active replacement adds the replaced user, their roles, groups and
    /// subordinates, marked Replacement. These carry the HideHrData flag and can be limited to the
    /// replacement's groups.
    /// </summary>
    public UserStructure BuildUserStructure(Guid companyId, ApplicationUser user, bool includeStructureRoles = false, bool includeStructureGroups = false, bool skipDisabled = false, bool skipDeputies = false)
    {
        // One timestamp serves every deputy and replacement window check, so all of them are
        // judged at the same instant. Windows include both ends.
        var ticks = DateTime.Now.Ticks;
        var users = _cache.GetStructureUsers(companyId);

        // The whole company tree is built once and reused for the user and for every replaced
        // user.
        var stucture = BuildStructure(users).ToList();
        
        var userStructure = new UserStructure
        {
            UserId = user.Id,
        };
        
        // Disabled ids are collected up front so skipDisabled can filter both the own structure
        // and the deputy structure.
        var disabledUsers = users
            .Where(u => u.Company.Disabled)
            .Select(c => c.Id)
            .ToHashSet();
        
        var userRoles = user.ApplicationRoleApplicationUser.Where(c => c.ApplicationRole.CompanyId == companyId);

        // First throws when the user has no link to companyId, so the user must belong to the
        // company.
        var currentApplicationUserCompany = user.ApplicationUserCompany.First(c => c.CompanyId == companyId);
        
        userStructure.ManagerId = currentApplicationUserCompany.ManagerId;
        
        if (!string.IsNullOrWhiteSpace(userStructure.ManagerId))
        {
            // ManagersDeputy is the first of the manager's deputies whose window contains now. It
            // stays null if the manager is not among the structure users or has no active deputy.
            var managerUserStructure = users.FirstOrDefault(c => c.Id == userStructure.ManagerId);
            
            userStructure.ManagersDeputy = managerUserStructure?.Company.Deputies.FirstOrDefault(d =>
            {
                if(ticks < d.StartDate.Ticks)
                {
                    return false;
                }

                if (ticks > d.EndDate.Ticks)
                {
                    return false;
                }
                
                return true;
            })?.UserId;
        }
        

        foreach (var userRole in userRoles)
        {
            userStructure.UserRoles.Add(userRole.ApplicationRoleId);
        }

        var userGroups = user.Groups.Where(c => c.Group.CompanyId == companyId);

        foreach (var userGroup in userGroups)
        {
            userStructure.UserGroups.Add(userGroup.GroupId);
        }

        // All node keys below the user's node in the tree, or an empty list if the user is not in
        // it.
        userStructure.Structure = GetHierarchicalIds(stucture, user.Id);

        if (skipDisabled)
        {
            userStructure.Structure = userStructure.Structure.Except(disabledUsers).ToList();
        }

        // The loop over the structure runs only when roles or groups are wanted, and each flag is
        // checked again for every user.
        if (includeStructureRoles | includeStructureGroups)
        {
            foreach (var userId in userStructure.Structure)
            {
                if (includeStructureRoles)
                {
                    foreach (var id in users.GetUserRolesIds(userId))
                    {
                        userStructure.StructureRoles.AddSafety(new UserStructureOriginValue(id, UserStructureOrigin.Base));
                    }
                }

                if (includeStructureGroups)
                {
                    foreach (var groupId in users.GetUserGroupIds(userId))
                    {
                        userStructure.StructureGroups.AddSafety(new UserStructureOriginValue(groupId, UserStructureOrigin.Base));
                    }
                }
            }
        }

        if (skipDeputies) 
        {
            return userStructure;
        }
        
        // Maps each structure user to their group ids for the replacement group filter.
        // ToDictionary throws on duplicate keys, so structure user ids must be unique.
        var userGroupsLookup = users.ToDictionary(
            structureUser => structureUser.Id,
            structureUser => structureUser.Groups.Select(group => group.GroupId).ToHashSet());

        // Only active replacements count: now must fall within Start..End inclusive, and the
        // replaced user's company link must exist and belong to companyId.
        var deputyStructure = user.ReplacesUsers
            .Where(s => ticks >= s.Start.Ticks && ticks <= s.End.Ticks)
            .Where(s => s.UserCompany is not null)
            .Where(s => s.UserCompany.CompanyId == companyId);

        foreach (var deputyUserStructure in deputyStructure)
        {
            var deputyUserId = deputyUserStructure.UserCompany.ApplicationUserId;
            var hideHrData = deputyUserStructure.HideHrData;
            var deputyGroupIds = deputyUserStructure.Groups
                .Select(g => g.GroupId)
                .ToList()
                .AsReadOnly();

            // The replaced user is recorded with the hide flag and the group restriction taken
            // from the replacement.
            userStructure.UsersWhereIamDeputy.Add(new UserStructureDeputy(deputyUserId, hideHrData, deputyGroupIds));

            // The replaced user's roles are added whenever replacements are processed, regardless
            // of includeStructureRoles.
            foreach (var id in users.GetUserRolesIds(deputyUserId, true))
            {
                userStructure.StructureRoles.AddSafety(new UserStructureOriginValue(id, UserStructureOrigin.Replacement, hideHrData));
            }

            if (includeStructureGroups)
            {
                // A non-empty replacement group list lets only its own groups through, while an
                // empty list lets all groups through.
                foreach (var groupId in FilterGroupsByDeputyGroupIds(users.GetUserGroupIds(deputyUserId), deputyGroupIds))
                {
                    userStructure.StructureGroups.AddSafety(new UserStructureOriginValue(groupId, UserStructureOrigin.Replacement, hideHrData));
                }
            }

            // The replaced user's subtree keeps only users who share a replacement group. Users
            // already in the own structure are excluded, so each of them stays only as Base.
            var structureWhereIamAsDeputy = GetHierarchicalIds(stucture, deputyUserId);

            foreach (var deputyUserSubId in structureWhereIamAsDeputy.Where(id => ShouldIncludeDeputyStructureUser(userGroupsLookup, id, deputyGroupIds))
                                                                      .Except(userStructure.Structure))
            {
                var userStructureDeputy = new UserStructureDeputy(deputyUserSubId, hideHrData, deputyGroupIds);
                userStructure.DeputiesStructure.AddSafety(userStructureDeputy);

                if (includeStructureRoles)
                {
                    foreach (var id in users.GetUserRolesIds(deputyUserSubId, true))
                    {
                        userStructure.StructureRoles.AddSafety(new UserStructureOriginValue(id, UserStructureOrigin.Replacement, hideHrData));
                    }
                }

                if (includeStructureGroups)
                {
                    foreach (var groupId in FilterGroupsByDeputyGroupIds(users.GetUserGroupIds(deputyUserSubId), deputyGroupIds))
                    {
                        userStructure.StructureGroups.AddSafety(new UserStructureOriginValue(groupId, UserStructureOrigin.Replacement, hideHrData));
                    }
                }
            }
        }

        // Disabled users are removed from the deputy entries after all of them are collected,
        // matched by UserId.
        if (skipDisabled)
        {
            userStructure.DeputiesStructure = userStructure.DeputiesStructure.ExceptBy(disabledUsers, d => d.UserId).ToList();
        }

        return userStructure;
    }

    /// <summary>
    /// Decides whether a user in a replaced user's subtree is reachable through the replacement. No
    /// group restriction admits everyone. Otherwise the user must be in the lookup and share at
    /// least one group. Example: groups {3,7} admit a user in {7,9}, but not a user in {1} or one
    /// missing from the lookup.
    /// </summary>
    internal static bool ShouldIncludeDeputyStructureUser(
        IReadOnlyDictionary<string, HashSet<int>> userGroupsLookup,
        string userId,
        IReadOnlyCollection<int> deputyGroupIds)
    {
        if (deputyGroupIds == null || deputyGroupIds.Count == 0)
        {
            return true;
        }

        return userGroupsLookup.TryGetValue(userId, out var userGroupIds) &&
               deputyGroupIds.Any(g => userGroupIds.Contains(g));
    }
    
    /// <summary>
    /// Keeps only the groups listed by the replacement. A null or empty list returns the input
    /// unchanged. The result is lazy and is re-evaluated on each enumeration.
    /// </summary>
    internal static IEnumerable<int> FilterGroupsByDeputyGroupIds(IEnumerable<int> groups, IReadOnlyCollection<int> deputyGroupIds)
    {
        if (deputyGroupIds == null || deputyGroupIds.Count == 0)
        {
            return groups;
        }

        return groups.Where(groupId => deputyGroupIds.Contains(groupId));
    }

    /// <summary>
    /// Turns the flat user list into manager trees, where each user's parent is found through its
    /// company ManagerId.
    /// </summary>
    public IEnumerable<Node<ApplicationUserStructureDto>> BuildStructure(List<ApplicationUserStructureDto> users)
    {
        var result = users.Hierarchize(null, 
            c => c.Id, 
            c => c.Company.ManagerId, 
            c => c.DisplayName);

        return result;
    }

    /// <summary>
    /// Copies every key below the found node into a new list, which callers may then change freely.
    /// </summary>
    private static List<string> GetHierarchicalIds(List<Node<ApplicationUserStructureDto>> structure, string userId)
    {
        var hierarchicalIds = new List<string>();

        var element = structure.FindNode(userId, c => c.Value.Id);

        if (element is not null)
        {
            var elementIds = element.GetAllNodeKeys(c => c.Value.Id);

            if (elementIds.Count > 0)
            {
                hierarchicalIds.AddRange(elementIds);
            }
        }

        return hierarchicalIds;
    }

    /// <summary>
    /// True only when the group exists for the company in the group cache and the user is a member
    /// flagged Manager or ManagerErp.
    /// </summary>
    public bool IsManagerInGroup(Guid companyId, int groupId, string userId)
    {
        var groupCache = _groupCacheService.GetCache().FirstOrDefault(x => x.CompanyId == companyId && x.Id == groupId);
        
        if (groupCache is not null)
        {
            return groupCache.Users.Any(x => (x.Manager || x.ManagerErp) && x.UserId == userId);
        }

        return false;
    }
    
    /// <summary>
    /// The FindUser result is used without a null check, so userId must name a cached user.
    /// </summary>
    public bool HasUserRole(Guid companyId, string userId, int roleId)
    {
        return _cache
            .FindUser(userId)
            .GetUserRoleIds(companyId)
            .Any(x => x == roleId);
    }
    
    /// <summary>
    /// Same lookup as IsManagerInGroup, but checks the Worker or WorkerErp flags.
    /// </summary>
    public bool IsWorkerInGroup(Guid companyId, int groupId, string userId)
    {
        var groupCache = _groupCacheService.GetCache().FirstOrDefault(x => x.CompanyId == companyId && x.Id == groupId);
        
        if (groupCache is not null)
        {
            return groupCache.Users.Any(x => (x.Worker || x.WorkerErp) && x.UserId == userId);
        }

        return false;
    }

    /// <summary>
    /// Starts from the user's siblings under the same manager that share a group with the user and
    /// belong to one of groupIds. It then walks each sibling's subtree and returns the descendants,
    /// not the siblings themselves. A user at the top of the tree has no siblings, so the result is
    /// empty. Distinct removes ids reached through more than one sibling.
    /// </summary>
    public IEnumerable<string> GetCrossAllowedUserIdsByGroups(IEnumerable<Node<ApplicationUserStructureDto>> structure, string userId, IEnumerable<int> groupIds)
    {
        return GetSameLevelStructureInUserGroups(structure, userId)
            .Where(node => node.Value.Groups.Select(g => g.GroupId).Intersect(groupIds).Any())
            .SelectMany(node => GetAllDescendantsRecursive(node, groupIds.ToList()))
            .Distinct();
    }
    
    /// <summary>
    /// Returns the sibling ids themselves, chosen by the same rules as
    /// GetCrossAllowedUserIdsByGroups, without descending into subtrees.
    /// </summary>
    public IEnumerable<string> GetCrossAllowedManagerIdsByGroups(IEnumerable<Node<ApplicationUserStructureDto>> structure, string userId, IEnumerable<int> groupIds)
    {
        return GetSameLevelStructureInUserGroups(structure, userId)
            .Where(node => node.Value.Groups.Select(g => g.GroupId).Intersect(groupIds).Any())
            .Select(c => c.Value.Id);
    }
    
    /// <summary>
    /// Each level narrows the groups to those shared with the current node, so a child qualifies
    /// only if it shares a group with both groupIds and its parent. Example: groupIds {1,2} and a
    /// node in {2,5} let only children in group 2 pass. Each such child's own children are then
    /// checked against {1,2} intersected with that child's groups. Deduplication happens within one
    /// call only.
    /// </summary>
    private static IEnumerable<string> GetAllDescendantsRecursive(Node<ApplicationUserStructureDto> node, IList<int> groupIds)
    {
        var ids = new HashSet<string>();
        var nodeGroupIds = node.Value.Groups.Select(x => x.GroupId);
        var groupsToLook = groupIds.Intersect(nodeGroupIds);
        
        foreach (var child in node.Children.Where(n => n.Value.Groups.Select(g => g.GroupId).Intersect(groupsToLook).Any()))
        {
            if (ids.Add(child.Value.Id))
            {
                yield return child.Value.Id;

                foreach (var descendantId in GetAllDescendantsRecursive(child, groupIds))
                {
                    if (ids.Add(descendantId))
                    {
                        yield return descendantId;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yields the ancestors of userId from the direct manager upward, stopping at a node with no
    /// parent. The structure is materialised once so the repeated parent searches do not
    /// re-enumerate the source.
    /// </summary>
    private static IEnumerable<Node<ApplicationUserStructureDto>> GetHigherLevelStructureInUserGroups(IEnumerable<Node<ApplicationUserStructureDto>> structure, string userId)
    {
        var structureList = structure.ToList();
        var parentNode = structureList.FindParentNode(userId, c => c.Value.Id);

        while (parentNode is not null)
        {
            yield return parentNode;

            parentNode = structureList.FindParentNode(parentNode.Value.Id, c => c.Value.Id);
        }
    }
    
    
    /// <summary>
    /// Returns the children of the user's manager node that share at least one group with the user,
    /// which includes the user itself when it has any group. A user with no parent node yields
    /// nothing.
    /// </summary>
    private static IEnumerable<Node<ApplicationUserStructureDto>> GetSameLevelStructureInUserGroups(IEnumerable<Node<ApplicationUserStructureDto>> structure, string userId)
    {
        var parentNode = structure.FindParentNode(userId, c => c.Value.Id);

        if (parentNode is null)
        {
            yield break;
        }

        var node = parentNode.Children.FirstOrDefault(n => n.Value.Id == userId);
        var groups = node.Value.Groups.Select(x => x.GroupId);
        
        var result = parentNode.Children.Where(n => n.Value.Groups.Select(g => g.GroupId).Intersect(groups).Any());
        
        foreach(var user in result)
        {
            yield return user;
        }
    }
    
    /// <summary>
    /// Builds the contacts and groups view for userId in the current user's company. Visibility
    /// starts from the user's structure with groups, permission flags widen it, and the two
    /// switches override those flags. Groups get availability flags, and visible-for-all groups
    /// pull in their members. Availability then spreads from each available group to its ancestors.
    /// </summary>
    public UsersGroupsViewModel GetAvailableUsersGroups(string userId, bool allowShowStructureWithPermission = default, bool allowShowAll = default)
    {
        var guidCompanyId = _currentUserService.GetCompanyIdOrThrow();
        var companyId = guidCompanyId.ToString();

        var users = _cache.GetStructureUsers(guidCompanyId);

        // Returns null, not an empty view, when the company has no structure users.
        if (users is null || users.Count == 0)
        {
            return null;
        }
        
        var findUser = FindFromCache(userId);
        
        var structure = BuildUserStructure(guidCompanyId, findUser, includeStructureGroups: true);
        
        var availableUserIds = structure.GetUserIds(false);
        var availableAndDisabledUserIds = structure.GetUserIds(true);
        var availableGroups = structure.GetGroupIds(false);

        var userRoles = findUser.ApplicationRoleApplicationUser
            .Where(c => c.ApplicationRole.CompanyId == guidCompanyId)
            .Select(c => new ApplicationRoleShort
            {
                Id = c.ApplicationRole.Id,
                Shortcut = c.ApplicationRole.Shortcut
            })
            .ToList();

        // The all-users flag comes from the current session through the service, while the admin
        // flags are evaluated for findUser. They can differ when userId is not the current user.
        var hasAllUserPermission = _currentUserService.CanLoadAllUsers();
        var hasAdminUserPermission = findUser.CanStructureAndContactAdminView(companyId, _cache);
        var hasAdminRolesPermission = findUser.CanLoadAllRoles(companyId, _cache);


        // This switch replaces both user flags with the full-structure-view check, so it can lower
        // them as well as raise them. allowShowAll below then overrides every flag.
        if (allowShowStructureWithPermission)
        {
            hasAllUserPermission = findUser.CanStructureFullView(companyId, _cache);
            hasAdminUserPermission = findUser.CanStructureFullView(companyId, _cache);
        }
        
        if(allowShowAll)
        {
            hasAllUserPermission = true;
            hasAdminUserPermission = true;
            hasAdminRolesPermission = true;
        }
        
        // Without the all-users flag, only users of the caller's structure are listed.
        var userStructureDto = hasAllUserPermission
            ? users.ToList()
            : users.Where(c => availableUserIds.Contains(c.Id)).ToList();
        
        var groups = new List<GroupResource>();

        var cacheGroups = _groupCacheService.GetCache().Where(group => group.CompanyId == guidCompanyId).ToList();

        var userIds = userStructureDto.Select(c => c.Id);
        var ticks = DateTime.Now.Ticks;

        foreach (var cacheGroup in cacheGroups)
        {
            var groupResource = new GroupResource
            {
                Id = cacheGroup.Id,
                Name = cacheGroup.Name,
                CompanyId = cacheGroup.CompanyId.ToString(),
                ForeignId = cacheGroup.ForeignId,
                GroupId = cacheGroup.ParentGroupId,
                ImportName = cacheGroup.ImportName,
                VisibleForAll = cacheGroup.VisibleForAll
            };
            // A group is available to admins, or when it is among the structure's groups. Parent
            // groups are marked later.
            groupResource.IsAvailable = hasAdminUserPermission || availableGroups.Contains(groupResource.Id);

            IEnumerable<UserGroupCacheModel> userGroups;
            
            // Non-admins see only those group members who are among the listed users.
            if (!hasAdminUserPermission)
            {
                userGroups = cacheGroup.Users.Where(gu => userIds.Contains(gu.UserId));
            }
            else
            {
                userGroups = cacheGroup.Users;
            }
            
            foreach (var userGroupRef in userGroups)
            {
                // First throws if a group member is missing from the structure users, so the group
                // cache and the structure list must cover the same people.
                var userGroup = users.First(c => c.Id == userGroupRef.UserId);
                var managerId = userGroup.Company.ManagerId;
                // The deputy is the first of the member's deputies active at the shared timestamp.
                var deputyId = userGroup.Company.Deputies.FirstOrDefault(c => ticks >= c.StartDate.Ticks && ticks <= c.EndDate.Ticks)?.UserId;
                
                var isGroupUserAvailable = hasAdminUserPermission || availableUserIds.Contains(userGroupRef.UserId);

                groupResource.Users.Add(new ApplicationUserGroupResource
                {
                    ApplicationUserId = userGroupRef.UserId,
                    GroupId = cacheGroup.Id,
                    WorkerErp = userGroupRef.WorkerErp,
                    Worker = userGroupRef.Worker,
                    Manager = userGroupRef.Manager,
                    ManagerErp = userGroupRef.ManagerErp,
                    ManagerId = managerId,
                    DeputyId = deputyId,
                    IsAvailable = isGroupUserAvailable
                });
            }

            groups.Add(groupResource);
        }
        
        // Contacts are mapped only for the listed users, with the available and disabled structure
        // ids passed along.
        var usersResource = _cache.GetUsers().Where(c => userIds.Contains(c.Id)).ToList();
        
        var adminUserContactResources = AdministrationUserContactResource
            .Map(findUser.Id, userRoles, usersResource, _mapper, companyId, availableAndDisabledUserIds, hasAdminRolesPermission, hasAdminUserPermission, _cache, _cacheManager)
            .ToList();

        // Visible-for-all groups add their members to the contacts even outside the caller's
        // structure. Each such member is also added to that group's user list when not already
        // there.
        foreach (var groupUsers in cacheGroups.Where(c => c.VisibleForAll))
        {
            var userGroup = groups.First(c => c.Id == groupUsers.Id);
            
            foreach (var groupUser in GetUsersInGroup(groupUsers.Id))
            {
                // Users already in the contacts list are skipped, which also prevents duplicates
                // when a user is reached through several groups.
                if (adminUserContactResources.All(c => (c).Id != groupUser.ApplicationUserId))
                {
                    var user = _cache.Find(groupUser.ApplicationUserId);
                    var applicationUserResource = AdministrationUserContactResource.Map(findUser.Id, userRoles, user, _mapper, companyId, availableAndDisabledUserIds, hasAdminRolesPermission, hasAdminUserPermission, _cache, _cacheManager);
                    adminUserContactResources.Add(applicationUserResource);
                    
                    if (userGroup.Users.All(c => c.ApplicationUserId != groupUser.ApplicationUserId))
                    {
                        var userGroupResource = _mapper.Map<ApplicationUserGroupResource>(groupUser);
                        userGroup.Users.Add(userGroupResource);
                    }
                }
            }
        }

        // Walks up from each available child group and marks every ancestor available. Because
        // Where is lazy, a group marked earlier in this loop is also visited when reached. A
        // parent id missing from the list leaves parentId unchanged, so that walk, like a cycle,
        // ends at the level cap. Example: C→B→A with C available marks B and A.
        foreach (var childGroup in groups.Where(g => g.GroupId.HasValue && g.IsAvailable))
        {
            int? parentId = childGroup.GroupId;
            int level = 0;

            while (parentId is not null)
            {
                if(level > 100)
                {
                    break;
                }
                var parentGroup = groups.FirstOrDefault(g => g.Id == parentId.Value);
                
                if (parentGroup != null)
                {
                    parentGroup.IsAvailable = true;
                    parentId = parentGroup.GroupId;
                }

                level++;
            }
        }

        var result = new UsersGroupsViewModel(adminUserContactResources, groups);

        return result;
    }

    /// <summary>
    /// Scans every cached user for membership in the group and flattens their group links.
    /// </summary>
    private IEnumerable<ApplicationUserGroup> GetUsersInGroup(int groupId)
    {
        return _cache
            .Users
            .Where(x => x.Groups.Any(y => y.GroupId == groupId))
            .SelectMany(x => x.Groups);
    }
}
