/*
 * Extension methods on ApplicationUser that answer permission questions for one company, read
 * dated HR component values and group users by their current work scheme. Every permission check
 * funnels into a GetUserPermissions overload: it collects role permissions for the company through
 * PopulatePerms, can add those of users the caller currently stands in for, can narrow them by
 * role name, and returns distinct role keys. The single-value HR readers all delegate to
 * GetElementValueByHrElementId, which picks the component by model id, narrows by parent, guid and
 * value index, and takes the first value valid on the date. GetElementValues builds lists the same
 * way but maps every matching value.
 */
namespace Application.DomainExtensions;

using Application;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Solid.Cache;
using Application.Core.Models.Dto;
using Domain;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.ToRemove;
using Microsoft.AspNetCore.Identity;


public static class ApplicationUserExtensions
{
	public static bool CanStructureAndContactAdminView(this ApplicationUser user, string companyId, ICache userCache)
	{
		return user.GetUserPermissions(companyId, userCache).Contains(AuthRoles.CanStructureAndContactAdminView);
	}

	/// <summary>
	/// True when the user holds at least one of four permissions, any of which is enough.
	/// </summary>
	public static bool CanLoadAllUsers(this ApplicationUser user, string companyId, ICache cache)
	{
		var permissionsForAllUsers = new[]
		                             {
			                             AuthRoles.CanAdministrationGroup,
			                             AuthRoles.CanAdministrationPermission,
			                             AuthRoles.CanAdministrationUser,
			                             AuthRoles.CanStructureAndContactAdminView
		                             };

		return user.GetUserPermissions(companyId, cache)
		           .Any(role => permissionsForAllUsers.Contains(role));
	}

	public static bool CanApplicationAdminView(this ApplicationUser user, string companyId, ICache userCache)
	{
		return user.GetUserPermissions(companyId, userCache).Contains(AuthRoles.CanApplicationAdminView);
	}
	
	public static bool CanCalendarCompanyCalendarShowPresence(this ApplicationUser user, string companyId, ICache userCache)
	{
		return user.GetUserPermissions(companyId, userCache).Contains(AuthRoles.CanCalendarCompanyCalendarShowPresence);
	}

	/// <summary>
	/// Either of two permissions grants the full structure view, so a structure-and-contact admin
	/// passes without the full-view permission.
	/// </summary>
	public static bool CanStructureFullView(this ApplicationUser user, string companyId, ICache userCache)
	{
		var roles = user.GetUserPermissions(companyId, userCache);
		return roles.Contains(AuthRoles.CanStructureAndContactAdminView) || roles.Contains(AuthRoles.CanStructureFullView);
	}

	public static bool CanCalendarWorkTimeGetPosition(this ApplicationUser user, string companyId, ICache userCache)
	{
		return user.GetUserPermissions(companyId, userCache).Contains(AuthRoles.CanCalendarWorkTimeGetPosition);
	}

	public static bool CanCalendarWorkTimeSchedule(this ApplicationUser user, string companyId, ICache userCache)
	{
		return user.GetUserPermissions(companyId, userCache).Contains(AuthRoles.CanCalendarWorkTimeSchedule);
	}

	/// <summary>
	/// Either administration permissions or the right to create applications for other users is
	/// enough.
	/// </summary>
	public static bool CanLoadAllRoles(this ApplicationUser user, string companyId, ICache userCache)
	{
		var permissionsForAllRoles = new[] { AuthRoles.CanAdministrationPermission, AuthRoles.CanApplicationCreateForUser };
		return user.GetUserPermissions(companyId, userCache).Any(role => permissionsForAllRoles.Contains(role));
	}

	/// <summary>
	/// The entity flag is set before the cache lookup, so when the cache has no such user the
	/// exception is thrown with the entity already changed and the cached copy untouched.
	/// </summary>
	public static void SetBlockedFlag(this ApplicationUser user, bool blocked, ICache cache)
	{
		user.Blocked = blocked;
		var userFromCache = cache.FindUser(user.Id);
		if (userFromCache == null)
		{
			throw new Exception("User not found");
		}

		userFromCache.Blocked = blocked;
	}

	/// <summary>
	/// Collects the user's own permissions for the company, then adds the permissions of users they
	/// stand in for, unless ignoreReplacesUsers is true or no cache is given. The filter matches
	/// role names, not the keys that are returned.
	/// </summary>
	public static List<string> GetUserPermissions(this ApplicationUser user, string companyId, ICache? userCache = null, IEnumerable<string>? filter = null, bool ignoreReplacesUsers = false)
	{
		// The company id must be a GUID string; the Guid constructor throws FormatException
		// otherwise.
		var guid                            = new Guid(companyId);
		var specificRolePermissionsForUsers = new List<ApplicationRolePermission>();
		user.PopulatePerms(user.ApplicationRoleApplicationUser, user.AdditionalRoles, false, guid, specificRolePermissionsForUsers);
		if (!ignoreReplacesUsers && userCache != null)
		{
			var ticks = DateTime.Now.Ticks;
			foreach (var deputy in user.ReplacesUsers.Where(d => ticks >= d.Start.Ticks && ticks <= d.End.Ticks).Where(c => c.UserCompany != null && c.UserCompany.CompanyId == guid))
			{
				var replacesUser = userCache.Find(deputy.UserCompany!.ApplicationUserId);
				// The true flag marks these permissions as coming from a replaced user. They go
				// into the same list as the user's own permissions.
				user.PopulatePerms(replacesUser.ApplicationRoleApplicationUser, replacesUser.AdditionalRoles, true, guid, specificRolePermissionsForUsers);
			}
		}

		if (filter != null)
		{
			var permsToFilter = filter.ToList();
			specificRolePermissionsForUsers = specificRolePermissionsForUsers.Where(p => permsToFilter.Contains(p.IdentityRole.Name)).ToList();
		}

		// The same permission can arrive through several roles or replaced users, so Distinct
		// leaves one key each.
		return specificRolePermissionsForUsers.Select(c => AuthRoles.FindRoleKey(c.IdentityRole.Name)).Distinct().ToList();
	}

	public static bool InRole(this ApplicationUser user, Guid companyId, ICache userCache, string perm, bool ignoreReplacesUsers = true)
	{
		return user.GetUserPermissions(companyId.ToString(), userCache, ignoreReplacesUsers: ignoreReplacesUsers).Contains(perm);
	}

	public static void EnsureUserHasPermission(this ApplicationUser user, Guid companyId, ICache userCache, string perm, bool ignoreReplacesUsers = true)
	{
		if (!InRole(user, companyId, userCache, perm, ignoreReplacesUsers))
		{
			// The exception carries the readable role name from FindRoleName rather than the key
			// the caller passed.
			throw new NoPermissionException(AuthRoles.FindRoleName(perm));
		}
	}

	public static bool NeedToValidateCalendar(this ApplicationUser user, Guid companyId, ICache userCache)
	{
		var perm = AuthRoles.CanCalendarWorkTimeCheckSchedule;
		// Uses the default of GetUserPermissions, so permissions gained by standing in for another
		// user also count.
		return user.GetUserPermissions(companyId.ToString(), userCache).Any(role => perm == role);
	}

	public static bool CanCalendarWorkTimeOvertimeAutoCalculate(this ApplicationUser user, Guid companyId)
	{
		// With a null second argument and a bool third, this call binds to the cache-free
		// overload: null becomes the filter and true the ignore flag. Only the user's own roles
		// are checked.
		return user.GetUserPermissions(companyId.ToString(), null, true).Contains(AuthRoles.CanCalendarWorkTimeOvertimeAutoCalculate);
	}

	/// <summary>
	/// Returns an empty list when the user has no component with this model id. A null parentId
	/// selects top-level values; otherwise only children of that parent are kept.
	/// </summary>
	public static List<ComponentValue<int>> GetElementValues(this ApplicationUser user, int elementId, int? parentId, ICacheManager cacheManager, string? defaultValue = null, bool getActualValues = true)
	{
		var collection = new List<ComponentValue<int>>();
		var element = user.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == elementId);
		var values  = parentId == null ? element?.Values.Where(val => val.ParentId == null) : element?.Values.Where(val => val.ParentId == parentId);
		// When getActualValues is false, every stored value is returned regardless of its validity
		// dates.
		var allEntries = getActualValues ? values?.GetActualValues(DateTime.Today) : values;
		if (allEntries == null)
		{
			return collection;
		}

		// First throws InvalidOperationException if the component cache lacks this model id. The
		// model's value type decides how each value is read.
		var type = cacheManager.HrComponentCache.GetCache().First(c => c.Id == element.HrComponentModelId);
		foreach (var hrComponentValue in allEntries)
		{
			collection.Add(
			               new ComponentValue<int>
			               {
				               ParentId   = parentId,
				               Guid       = hrComponentValue.Guid,
				               Key        = elementId,
				               Value      = hrComponentValue.GetValue(type.ValueType) ?? defaultValue,
				               ValueIndex = hrComponentValue.ValueIndex,
				               DataIndex  = hrComponentValue.DataIndex,
				               StartDate  = hrComponentValue.StartDate?.ToUnixTimestamp(),
				               EndDate    = hrComponentValue.EndDate?.ToUnixTimestamp()
			               }
			              );
		}

		return collection;
	}

	/// <summary>
	/// Same mapping as the overload above, but validity is always checked against the given date
	/// instead of today.
	/// </summary>
	public static List<ComponentValue<int>> GetElementValues(this ApplicationUser user, int elementId, int? parentId, ICacheManager cacheManager, DateTime date, string? defaultValue = null)
	{
		var collection = new List<ComponentValue<int>>();
		var element = user.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == elementId);
		var values  = parentId == null ? element?.Values.Where(val => val.ParentId == null) : element?.Values.Where(val => val.ParentId == parentId);
		var allEntries = values?.GetActualValues(date);
		if (allEntries == null)
		{
			return collection;
		}

		var type = cacheManager.HrComponentCache.GetCache().First(c => c.Id == element.HrComponentModelId);
		foreach (var hrComponentValue in allEntries)
		{
			collection.Add(
			               new ComponentValue<int>
			               {
				               ParentId   = parentId,
				               Guid       = hrComponentValue.Guid,
				               Key        = elementId,
				               Value      = hrComponentValue.GetValue(type.ValueType) ?? defaultValue,
				               ValueIndex = hrComponentValue.ValueIndex,
				               DataIndex  = hrComponentValue.DataIndex,
				               StartDate  = hrComponentValue.StartDate?.ToUnixTimestamp(),
				               EndDate    = hrComponentValue.EndDate?.ToUnixTimestamp()
			               }
			              );
		}

		return collection;
	}


	/// <summary>
	/// Overload without a cache. It reads only the user's own role assignments and never adds
	/// permissions from replaced users.
	/// </summary>
	public static List<string> GetUserPermissions(this ApplicationUser user, string companyId, IEnumerable<string>? filter = null, bool ignoreReplacesUsers = false)
	{
		var guid                            = new Guid(companyId);
		var specificRolePermissionsForUsers = new List<ApplicationRolePermission>();
		user.PopulatePerms(user.ApplicationRoleApplicationUser, user.AdditionalRoles, false, guid, specificRolePermissionsForUsers);
		if (filter != null)
		{
			var permsToFilter = filter.ToList();
			specificRolePermissionsForUsers = specificRolePermissionsForUsers.Where(p => permsToFilter.Contains(p.IdentityRole.Name)).ToList();
		}

		return specificRolePermissionsForUsers.Select(c => AuthRoles.FindRoleKey(c.IdentityRole.Name)).Distinct().ToList();
	}

	/// <summary>
	/// All out values are set before any early return, so callers always get defined results: null
	/// dates and keys and PeriodClosureLength.Off when nothing is found.
	/// </summary>
	public static string? GetElementValueByHrElementId(this ApplicationUser user, DateTime dateTime, int? elementId, int? parentElementId, int? valueIndex, Guid? guid, out DateTime? startDate, out DateTime? endDate, out PeriodClosureLength length, out int? dictionaryValueErpKey, out int? dictionaryValueId)
	{
		startDate              = null;
		endDate                = null;
		// Dropping the time part makes a call at 14:30 select the same values as one at midnight
		// of that day.
		dateTime               = dateTime.Date;
		length                 = PeriodClosureLength.Off;
		dictionaryValueErpKey  = null;
		dictionaryValueId = null;

		// With both ids null there is nothing to look up. A null elementId with a parent id still
		// goes on to the lookup.
		if (elementId == null && parentElementId == null)
		{
			return null;
		}

		var element = user.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == elementId);
		var values  = parentElementId != null ? element?.Values.Where(val => val.ParentId == parentElementId) : element?.Values.Where(val => val.ParentId == null);
		if (guid != null)
		{
			values = values?.Where(x => x.Guid == guid);
		}

		if (valueIndex != null)
		{
			values = values?.Where(x => x.ValueIndex == valueIndex.Value);
		}

		// When several values are valid on the date, only the first in the sequence is used.
		var data = values?.GetActualValues(dateTime).FirstOrDefault();

		if (data == null)
		{
			return null;
		}

		startDate = data.StartDate;
		endDate   = data.EndDate;
		if (data.HrComponentDictionaryValueId != null)
		{
			// The ERP key falls back to the dictionary value's own id. With ErpId 42 the result is
			// 42; with ErpId null and Id 7 it is 7.
			dictionaryValueErpKey = data.HrComponentDictionaryValue?.ErpId ?? data.HrComponentDictionaryValue.Id;
			dictionaryValueId     = data.HrComponentDictionaryValue.Id;
			length                = data.HrComponentDictionaryValue.GetLength();
		}

		// Values backed by a dictionary return the dictionary entry's text; all others return the
		// raw stored value.
		return data.HrComponentDictionaryValueId == null ? data.Value : data.HrComponentDictionaryValue?.Value;
	}

	/// <summary>
	/// Reads today's value. A missing element id gives null at once, even when a parent id is
	/// given.
	/// </summary>
	public static string? TryGetHrValue(this ApplicationUser user, Guid companyId, int? elementId, int? parentElementId)
	{
		if (elementId == null)
		{
			return null;
		}

		return user.GetElementValueByHrElementId(DateTime.Today, elementId, parentElementId, null, null, out _, out _, out _, out _, out _);
	}
	
	public static string? TryGetHrValue(this ApplicationUser user, DateTime day, int? elementId, int? parentElementId, int? valueIndex, Guid? guid)
	{
		if (elementId == null)
		{
			return null;
		}

		return user.GetElementValueByHrElementId(day, elementId, parentElementId, valueIndex, guid, out _, out _, out _, out _, out _);
	}
	
	public static string? TryGetHrValue(this ApplicationUser user, DateTime day, int? elementId, int? parentElementId, int? valueIndex)
	{
		if (elementId == null)
		{
			return null;
		}

		return user.GetElementValueByHrElementId(day, elementId, parentElementId, valueIndex, null, out _, out _, out _, out _, out _);
	}

	/// <summary>
	/// Gives Off when no dictionary-backed value is valid today, because the length is only set for
	/// dictionary values.
	/// </summary>
	public static PeriodClosureLength GetHrElementLength(this ApplicationUser user, Guid companyId, int? elementId, int? parentElementId)
	{
		user.GetElementValueByHrElementId(DateTime.Today, elementId, parentElementId, null, null, out _, out _, out var length, out _, out _);
		return length;
	}

	public static string? GetElementValueByHrElementId(this ApplicationUser user, Guid companyId, DateTime dateTime, int? elementId, int? parentElementId, out DateTime? startDate, out DateTime? endDate)
	{
		return user.GetElementValueByHrElementId(dateTime, elementId, parentElementId, null, null, out startDate, out endDate, out _, out _, out _);
	}

	public static string? GetElementValue(this ApplicationUser user, int? elementId, int? parentElementId, out int? dictionaryValueId)
	{
		// DateTime.Now is cut to its date inside the callee, so this reads today's value.
		return user.GetElementValueByHrElementId(DateTime.Now, elementId, parentElementId, null, null, out _, out _, out _, out _, out dictionaryValueId);
	}

	public static string? GetElementValue(this ApplicationUser user, Guid companyId, DateTime dateTime, int? elementId, int? parentElementId, out int? dictionaryValueKey)
	{
		return user.GetElementValueByHrElementId(dateTime, elementId, parentElementId, null, null, out _, out _, out _, out dictionaryValueKey, out _);
	}

	public static string? GetElementValue(this ApplicationUser user, Guid companyId, DateTime dateTime, int? elementId, int? parentElementId, out DateTime? startDate, out DateTime? endDate)
	{
		return user.GetElementValueByHrElementId(dateTime, elementId, parentElementId, null, null, out startDate, out endDate, out _, out _, out _);
	}

	public static string? TryGetHrValue(this ApplicationUser user, Guid companyId, DateTime dateTime, ElementParentPair element)
	{
		// An element id equal to its type's default is treated as absent.
		if (element.ElementId == default)
		{
			return null;
		}

		return user.GetElementValueByHrElementId(companyId, dateTime, element.ElementId, element.ElementParentId, out _, out _);
	}

	/// <summary>
	/// Users whose schemes the WorkSchemeDtoEqualityComparer deems equal share one allocation. The
	/// work is deferred: the repository is queried per user only when the result is enumerated, and
	/// again on each new enumeration.
	/// </summary>
	public static IEnumerable<WorkSchemeUsersAllocation> GetWorkSchemeUsersAllocations(this IEnumerable<ApplicationUser> users, Guid companyId, IApplicationUserRepository repository)
	{
		var groupedSchemes = EnumerateWorkSchemeUsers(companyId, users, repository)
		    .GroupBy(x => x.scheme, x => x.user, new WorkSchemeDtoEqualityComparer());
		return GetWorkSchemeUsersAllocations(groupedSchemes);
		
	}
	
	private static IEnumerable<WorkSchemeUsersAllocation> GetWorkSchemeUsersAllocations(IEnumerable<IGrouping<WorkSchemeDto, ApplicationUser>> groupedSchemes)
	{
		foreach (var group in groupedSchemes)
		{
			var scheme = group.Key;
			// Each allocation holds the scheme and the ids and display names of its users. The
			// names are projected lazily from the group.
			var users  = group.Select(x => new global::Application.CaApplication.Resources.DTO.UserIdName(x.Id, x.DisplayName));
			yield return new(scheme, users);
		}
	}
	
	private static IEnumerable<(WorkSchemeDto scheme, ApplicationUser user)> EnumerateWorkSchemeUsers(Guid companyId, IEnumerable<ApplicationUser> users, IApplicationUserRepository repository)
	{
		// The date is fixed once per enumeration, so every user in one pass is looked up for the
		// same day.
		var dateToFetch = DateTime.Today.ToDateOnly();
		foreach (var user in users)
		{
			// Admins are left out and appear in no allocation.
			if (user.IsAdmin()) continue;
			var scheme = repository.GetWorkScheme(companyId, user.Id, dateToFetch);
			yield return (scheme, user);
		}
	}
}
