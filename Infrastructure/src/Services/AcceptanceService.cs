/*
 * Works out the next acceptance step for a request, either as a role or as a user.
 * GetNextAcceptanceStep branches on the acceptance type: role paths are followed by their Order,
 * the owner is picked directly, or the manager chain is walked. The walk runs through
 * GetUserManager, which queries each user's company link and tests the manager with
 * ManagerHasAcceptancePermission. All reads go through the injected context.
 */
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.Repositories;
using Domain;
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Services;

internal sealed class AcceptanceService : IAcceptanceService
{
	private IAppDbContext context;

	public AcceptanceService(IAppDbContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// Loads the manager's additional roles and application-role permissions, both filtered to the
	/// given company. Returns true if any of their names is in the permission set chosen for the
	/// source. For a source other than Applications or Delegations the set stays empty, so the
	/// result is false.
	/// </summary>
	async Task<bool> ManagerHasAcceptancePermission(string managerId, Guid companyId, AcceptanceSource source)
	{
		if (string.IsNullOrWhiteSpace(managerId))
		{
			return false;
		}

		var managerPermission = await context.Users
				.Select(
				c =>
					new
					{
						Id = c.Id,
						AdditionalPerms = c.AdditionalRoles
														.Select(p => new
														{
															CompanyId = p.CompanyId,
															Name = p.IdentityRole!.Name
														})
														.Where(p => p.CompanyId == companyId),
						Roles = c.ApplicationRoleApplicationUser
								.Select(r => new
								{
									Permissions = r.ApplicationRole.ApplicationRolePermission.Select(perm => perm.IdentityRole.Name!),
									CompanyId = r.ApplicationRole.CompanyId
								})
								.Where(r => r.CompanyId == companyId)
					}
				)
				.FirstOrDefaultAsync(c => c.Id == managerId);


		List<string> perms = [];

		if(source == AcceptanceSource.Applications)
		{
			perms.AddRange([AuthRoles.FindRoleName(AuthRoles.CanApplicationAccept, true), AuthRoles.FindRoleName(AuthRoles.CanApplicationAcceptForce, true), AuthRoles.FindRoleName(AuthRoles.CanApplicationAcceptForceAdmin, true)]);
		}
		if(source == AcceptanceSource.Delegations)
		{
			perms.AddRange([AuthRoles.FindRoleName(AuthRoles.CanSettlementsDelegationAcceptance, true), AuthRoles.FindRoleName(AuthRoles.CanSettlementsDelegationAcceptanceForce, true)]);
		}


		var isAdditionalRolePerm = managerPermission!.Roles.Any(c => c.Permissions.Any(perms.Contains));

		var isManagerPerm = managerPermission.AdditionalPerms.Any(perm => perms.Contains(perm.Name!));

		return isAdditionalRolePerm || isManagerPerm;
	}

	/// <summary>
	/// Walks up the manager chain within the company and returns the first manager allowed to
	/// accept for the source. Returns null when a user has no company link or no manager, or when
	/// the depth limit is passed.
	/// </summary>
	async Task<string?> GetUserManager(string userId, Guid companyId, AcceptanceSource source, int recursionSafeFlag = 0)
	{
		if (string.IsNullOrWhiteSpace(userId))
		{
			return null;
		}

		recursionSafeFlag++;

		var userCompany = await context.ApplicationUserCompany
									.Select(c => new
									{
										c.CompanyId,
										c.ApplicationUserId,
										c.ManagerId
									})
									.FirstOrDefaultAsync(c => c.CompanyId == companyId && c.ApplicationUserId == userId);

		if (userCompany is null)
		{
			return null;
		}

		if (string.IsNullOrWhiteSpace(userCompany.ManagerId))
		{
			return null;
		}

		bool managerHasAcceptancePermission = await ManagerHasAcceptancePermission(userCompany.ManagerId, companyId, source);

		if (managerHasAcceptancePermission)
		{
			return userCompany.ManagerId;
		}

		// The counter is 1 on the first call and grows by one per level, so at most 31 managers
		// are checked before null is returned. This also ends the walk if manager links form a
		// cycle.
		if (recursionSafeFlag > 30)
		{
			return null;
		}

		var manager = await GetUserManager(userCompany.ManagerId, companyId, source, recursionSafeFlag);

		return manager;
	}

	public async Task<NextAcceptanceStepResult> GetNextAcceptanceStep(Application.Core.Models.NextAcceptancePersonOptions options, AcceptanceSource source)
	{
		if(options is null)
		{
			throw new NullReferenceException(nameof(options));
		}

		// Role steps follow AcceptanceRolePaths by ascending Order. For example, with Orders 1, 2
		// and 3 and the current role at Order 2, the role at Order 3 is returned; at Order 3 the
		// result is empty.
		if (options.AcceptanceType == ApplicationAcceptanceType.Role)
		{
			if (!options.AcceptanceRolePaths.Any())
			{
				return null!;
			}

			if (options.CurrentRoleId == null)
			{
				return new NextAcceptanceStepResult() { RoleId = options.AcceptanceRolePaths.First().RoleId };
			}

			var currentWorkflowRoleId = options.CurrentRoleId.Value;

			// A current role that is not in the path is treated as the first path role, so the
			// step after the first one is returned.
			if (options.AcceptanceRolePaths.All(c => !c.RoleId.Equals(currentWorkflowRoleId)))
			{
				currentWorkflowRoleId = options.AcceptanceRolePaths.First().RoleId;
			}

			var currentRole = options.AcceptanceRolePaths.FirstOrDefault(c => c.RoleId == currentWorkflowRoleId);

			if (currentRole == null)
			{
				return new NextAcceptanceStepResult();
			}

			var rolesPath = options.AcceptanceRolePaths
				.Where(role => role.Order > currentRole.Order)
				.OrderBy(c => c.Order)
				.ToList();

			var nextRoleInPath = rolesPath.FirstOrDefault();

			if (nextRoleInPath == null)
			{
				return new();
			}

			return new() { RoleId = nextRoleInPath.RoleId };
		}

		if (options.AcceptanceType == ApplicationAcceptanceType.Indywidualna)
		{
			// The owner is next only while the current acceptor is someone else; once the owner is
			// the current acceptor, UserId is null.
			return new()
			{
				UserId = options.CurrentAcceptanceUserId != options.OwnerId ? options.OwnerId : null
			};
		}

		if (options.AcceptanceType == ApplicationAcceptanceType.Structure)
		{
			// Starts from the last acceptor, or from the owner when nobody has accepted yet.
			string lastAcceptance = options.CurrentAcceptanceUserId ?? options.OwnerId;

			string? manager = await GetUserManager(lastAcceptance, options.CompanyId, source);

			// When the manager found is options.UserId, one more level is walked so that this user
			// is skipped.
			if(manager == options.UserId)
			{
				manager = await GetUserManager(manager, options.CompanyId, source); // first try to get manager in case of request creator is also "current" persons's manager
			}

			return new()
			{
				UserId = manager
			};
		}

		// Any other acceptance type yields an empty result.
		return new();
	}
}
