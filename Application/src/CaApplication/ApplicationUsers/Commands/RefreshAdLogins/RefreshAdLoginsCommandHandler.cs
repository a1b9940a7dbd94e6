/*
 * Recomputes the AD login (DomainUser) of each active user in the current user's company from the
 * company's login settings, then reports, saves and broadcasts the outcome. A snapshot of the old
 * logins is taken first. Each new login is checked against every user's current login in memory. A
 * second pass then clears every company login that collided. The report compares the final logins
 * with the snapshot. Only after SaveChangesAsync are the cached users updated and pushed through
 * the hub.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.TempAbstractions.Messaging;
using Domain.Common;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Signalr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Net;
using ArgumentNullException = System.ArgumentNullException;

namespace Application.CaApplication.ApplicationUsers.Commands.RefreshAdLogins;

public sealed class RefreshAdLoginsCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache cache, IAppHubService hub, ICompanyRepository companyRepository, ILogger<RefreshAdLoginsCommandHandler> logger) : ICommandHandler<RefreshAdLoginsCommand, RefreshAdLoginsReportResource>
{
	/// <summary>
	/// These are the report statuses. When several apply to one user, the status chain picks the
	/// first that matches: skipped, then cleared, then duplicate generated, then updated.
	/// </summary>
	private const string StatusSkippedMissingBirthDate = "SkippedMissingBirthDate";
	private const string StatusClearedDueToDuplicate = "ClearedDueToDuplicate";
	private const string StatusDuplicateGenerated = "DuplicateGenerated";
	private const string StatusUpdated = "Updated";
	private const string StatusUnchanged = "Unchanged";
	private const string DetailsMissingBirthDate = "BirthDate is missing or invalid for initialsAndBirthDateDDMM.";
	private const string DetailsDuplicateGenerated = "Generated AD login is duplicated and could not be assigned.";

	public async Task<Result<RefreshAdLoginsReportResource>> Handle(RefreshAdLoginsCommand request, CancellationToken cancellationToken)
	{
		if (!currentUserService.CompanyId.HasValue)
		{
			return Result<RefreshAdLoginsReportResource>.Failure("Company not found.", HttpStatusCode.BadRequest);
		}

		var companyId = currentUserService.CompanyId;
		var loginConfig = await context.Companies
			.Where(c => c.Id == companyId)
			.Select(c => new { c.LoginAdConfig, c.LoginDomain, c.LoginDomainAlignRight })
			.FirstOrDefaultAsync(cancellationToken);

		if (loginConfig == null)
		{
			return Result<RefreshAdLoginsReportResource>.Failure("User account configuration not found for the current company.", HttpStatusCode.BadRequest);
		}

		// Load all existing domains as lightweight DTOs (not tracked entities) for uniqueness checks
		var allUserDomains = await context.Users
			.Select(c => new UserDomainKeyValuePair { Id = c.Id, DomainUser = c.DomainUser })
			.ToListAsync(cancellationToken);

		// Keyed by user id so that each assignment in the loop can update that user's entry.
		var allUserDomainsDict = allUserDomains.ToDictionary(c => c.Id, c => c);

		// Include loads the ApplicationUser entities as tracked entities, so setting DomainUser on
		// them is what SaveChangesAsync later writes. Users disabled in the company or marked
		// DisableErpUpdate are left out and counted nowhere.
		var companyUsers = await context.ApplicationUserCompany
			.Include(c => c.ApplicationUser)
			.Where(c => c.CompanyId == companyId)
			.Where(c => !c.Disabled && !c.ApplicationUser.DisableErpUpdate)
			.ToListAsync(cancellationToken);

		// Generated domains that are already held by another user
		var usedDomains = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
		var skippedUserIds = new HashSet<string>();
		var duplicateGeneratedUserIds = new HashSet<string>();
		// The report is measured against this snapshot, so it must be built before the loop
		// assigns any new login.
		var oldDomainsByUserId = companyUsers.ToDictionary(c => c.ApplicationUserId, c => c.ApplicationUser.DomainUser, StringComparer.InvariantCultureIgnoreCase);

		foreach (var user in companyUsers)
		{
			var u = user.ApplicationUser;
			string? domain;
			try
			{
				// A null or blank result is assigned as is, because the duplicate check below
				// applies only to non-blank values.
				domain = CompanyService.GenerateDomain(
				    loginConfig.LoginAdConfig,
				    u.FirstName,
				    u.LastName,
				    user.Email,
				    user.PhoneNumber,
				    u.Pesel,
				    u.BirthDate,
				    loginConfig.LoginDomain,
				    loginConfig.LoginDomainAlignRight
				);
			}
			catch (ArgumentNullException ex) when (ex.ParamName == "birthDate" && loginConfig.LoginAdConfig == LoginConfig.initialsAndBirthDateDDMM)
			{
				// The user keeps the existing login and gets no uniqueness check. Any other
				// ArgumentNullException propagates out of Handle.
				skippedUserIds.Add(u.Id);
				logger.LogWarning(
					ex,
					"AD login refresh skipped for user {UserId}: BirthDate is missing/invalid for initialsAndBirthDateDDMM.",
					u.Id
				);
				continue;
			}

			// The check sees logins assigned earlier in this loop, so the order of companyUsers
			// decides who collides. Example: A and B both generate jkowalski. A comes first and
			// gets it; B finds A holding it, is flagged and keeps its old login.
			if (!string.IsNullOrWhiteSpace(domain) && allUserDomains.Any(c => c.Id != u.Id && domain.Equals(c.DomainUser, StringComparison.InvariantCultureIgnoreCase)))
			{
				duplicateGeneratedUserIds.Add(u.Id);
				usedDomains.Add(domain);
			}
			else
			{
				// Assign to entity (tracked) so SaveChangesAsync persists it
				user.ApplicationUser.DomainUser = domain;
				// Also update the in-memory list copy for subsequent uniqueness checks
				if (allUserDomainsDict.TryGetValue(u.Id, out var stored))
				{
					stored.DomainUser = domain;
				}
			}
		}

		// After all are reassigned, clear the domain of every company user holding a domain that collided
		var duplicateDomains = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

		// Continuing the example, A's jkowalski becomes null, and so does B's login if it was
		// already jkowalski. Users outside this company who hold the value keep it.
		// duplicateDomains collects user ids, not logins.
		foreach (var domain in usedDomains)
		{
			foreach (var user in companyUsers.Where(c => domain.Equals(c.ApplicationUser.DomainUser, StringComparison.InvariantCultureIgnoreCase)))
			{
				duplicateDomains.Add(user.ApplicationUserId);
				user.ApplicationUser.DomainUser = null;
			}
		}

		var result = new RefreshAdLoginsReportResource
		{
			TotalProcessed = companyUsers.Count
		};

		foreach (var user in companyUsers.Select(c => c.ApplicationUser))
		{
			var oldDomain = oldDomainsByUserId.GetValueOrDefault(user.Id);
			var newDomain = user.DomainUser;
			// The comparison ignores case, and two nulls count as equal, so a login that was null
			// before and ends null is unchanged.
			var changed = !string.Equals(oldDomain, newDomain, StringComparison.InvariantCultureIgnoreCase);

			if (changed)
				result.ChangedCount++;
			else
				result.UnchangedCount++;

			var isSkipped = skippedUserIds.Contains(user.Id);
			var isDuplicateGenerated = duplicateGeneratedUserIds.Contains(user.Id);
			var isClearedDueToDuplicate = duplicateDomains.Contains(user.Id);

			if (isSkipped)
				result.SkippedCount++;

			if (isDuplicateGenerated)
				result.DuplicateGeneratedCount++;

			if (isClearedDueToDuplicate)
				result.ClearedDueToDuplicateCount++;

			// Only users that changed, were skipped or were flagged get a report item, while the
			// counters above cover every processed user.
			if (changed || isSkipped || isDuplicateGenerated)
			{
				var status = isSkipped
				    ? StatusSkippedMissingBirthDate
				    : isClearedDueToDuplicate
				        ? StatusClearedDueToDuplicate
				        : isDuplicateGenerated
				            ? StatusDuplicateGenerated
				            : changed
				                ? StatusUpdated
				                : StatusUnchanged;

				string? details = null;
				// Cleared users get no details text.
				if (isSkipped)
				{
					details = DetailsMissingBirthDate;
				}
				else if (isDuplicateGenerated)
				{
					details = DetailsDuplicateGenerated;
				}

				var displayName = user.DisplayName;
				// The fallback joins the non-blank name parts: FirstName Anna with a null LastName
				// gives Anna, and two blank parts give an empty string.
				if (string.IsNullOrWhiteSpace(displayName))
				{
					displayName = string.Join(
						" ",
						new[] { user.FirstName, user.LastName }
							.Where(x => !string.IsNullOrWhiteSpace(x))
					);
				}

				result.Items.Add(new RefreshAdLoginsReportItemResource
				{
					UserId = user.Id,
					DisplayName = displayName,
					OldDomainUser = oldDomain,
					NewDomainUser = newDomain,
					Status = status,
					Details = details
				});
			}
		}

		// Because the save comes first, a failed save leaves the cache untouched and sends no hub
		// update.
		await context.SaveChangesAsync(cancellationToken);

		var cacheUsersToUpdate = new List<Domain.ApplicationUser>();
		// Every cached company user receives the saved login, changed or not. All of them go out
		// in one hub update together with the company's info structure.
		foreach (var user in companyUsers)
		{
			var cachedUser = cache.Users.FirstOrDefault(c => c.Id == user.ApplicationUserId);
			if (cachedUser != null)
			{
				cachedUser.DomainUser = user.ApplicationUser.DomainUser;
				cacheUsersToUpdate.Add(cachedUser);
			}
		}

		// companyId was checked for a value at the start, so ToString yields the id itself.
		await hub.UserUpdate(cacheUsersToUpdate, companyId.ToString()!, await companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()!));

		return Result.Success(result);
	}
}
